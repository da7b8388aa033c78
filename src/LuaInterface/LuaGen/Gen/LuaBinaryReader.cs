/*
 * Lets Lua scripts parse binary data with a .NET BinaryReader. Create wraps an Octets buffer and
 * CreateFromLuaString wraps a Lua string, each in a MemoryStream, and hand the reader to Lua; the
 * other callbacks take that reader as argument 1, advance it and push what they read. Exceptions
 * from the reads become Lua errors carrying the exception text. Register must run before
 * SetMtLink, which reads back the global mtBinaryReader that Register sets and then publishes the
 * static table BinaryReader.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace LuaInterface
{
 	public class LuaBinaryReader
	{
		/// <summary>
		/// Alias of the shared LuaStatic.objs map, keyed by a Lua userdata's address as a long,
		/// which the lookups below use to find the C# object behind argument 1.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadBoolean(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			bool retn;
			// Only the read is guarded: at end of stream BinaryReader throws, and the catch
			// reports that as a Lua error with the exception text instead of letting it escape the
			// native callback.
			try
			{
				retn = obj.ReadBoolean();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadByte(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			byte retn;
			try
			{
				retn = obj.ReadByte();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadDouble(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			double retn;
			try
			{
				retn = obj.ReadDouble();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadInt16(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			short retn;
			try
			{
				retn = obj.ReadInt16();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadInt32(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			int retn;
			try
			{
				retn = obj.ReadInt32();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadSByte(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			sbyte retn;
			try
			{
				retn = obj.ReadSByte();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadSingle(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			float retn;
			try
			{
				retn = obj.ReadSingle();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadUInt16(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			ushort retn;
			try
			{
				retn = obj.ReadUInt16();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, retn);
			//msg end
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadUInt32(IntPtr L)
		{		
			BinaryReader obj = Funcs.GetObj(L, 1) as BinaryReader;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//msg begin
			uint retn;
			try
			{
				retn = obj.ReadUInt32();
			}catch(Exception e)
			{
				LuaStatic.traceback(L, e.ToString());
				LuaDLL.lua_error(L);
				return 1;
			}
			// Unsigned 16 and 32 bit results go out through lua_pushnumber as doubles; every uint
			// fits exactly in a double's 53-bit significand, so no value is rounded.
			LuaDLL.lua_pushnumber(L, retn);
			//msg end
			return 1;
		}				
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
 			
			LuaDLL.lua_pushstdcallcfunction(L, ReadBoolean);
			LuaDLL.lua_setfield(L, -2, "ReadBoolean");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadByte);
			LuaDLL.lua_setfield(L, -2, "ReadByte");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadDouble);
			LuaDLL.lua_setfield(L, -2, "ReadDouble");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadInt16);
			LuaDLL.lua_setfield(L, -2, "ReadInt16");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadInt32);
			LuaDLL.lua_setfield(L, -2, "ReadInt32");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadSByte);
			LuaDLL.lua_setfield(L, -2, "ReadSByte");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadSingle);
			LuaDLL.lua_setfield(L, -2, "ReadSingle");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadUInt16);
			LuaDLL.lua_setfield(L, -2, "ReadUInt16");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadUInt32);
			LuaDLL.lua_setfield(L, -2, "ReadUInt32");

			
			// unbind maps to the shared frame-cache remover, as in the other wrapper tables here.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
 			
			LuaDLL.lua_pushstdcallcfunction(L, Create);
			LuaDLL.lua_setfield(L, -2, "Create");
			
			LuaDLL.lua_pushstdcallcfunction(L, CreateFromLuaString);
			LuaDLL.lua_setfield(L, -2, "CreateFromLuaString");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadBytes);
			LuaDLL.lua_setfield(L, -2, "ReadBytes");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadAllBytes);
			LuaDLL.lua_setfield(L, -2, "ReadAllBytes");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadInt64);
			LuaDLL.lua_setfield(L, -2, "ReadInt64");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadUInt64);
			LuaDLL.lua_setfield(L, -2, "ReadUInt64");
			
			LuaDLL.lua_pushstdcallcfunction(L, ReadUnicodeString);
			LuaDLL.lua_setfield(L, -2, "ReadUnicodeString");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_position);
			LuaDLL.lua_setfield(L, -2, "get_position");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_length);
			LuaDLL.lua_setfield(L, -2, "get_length");                                                                       

			// lua_setglobal consumes this copy, so the method table stays on the stack to become
			// the __index of mtpBinaryReader, and the last pop clears it.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtBinaryReader");			
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");	        				            
			LuaDLL.lua_setglobal(L, "mtpBinaryReader");
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			// establish inherite and resue relation
            //move all field to derived class from static dll
            LuaDLL.lua_getglobal(L, "mtBinaryReader"); //class             
            // No parent table is set as this class table's metatable here, unlike Behaviour, which
            // links to mtpComponent.
            LuaDLL.lua_newtable(L);//mt
            LuaDLL.lua_pushstring(L, "BinaryReader");
            LuaDLL.lua_setfield(L, -2, "name");     
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");  
            LuaDLL.lua_newtable(L);   // create static table

		    // The stack holds class, mt and static; each pushvalue -4 reaches three slots below
		    // the new top, so the copies arrive as class, mt, static in that order, and pcall pops
		    // the function and those copies.
		    LuaDLL.lua_getglobal(L, "createcstable");
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops the static table and makes it mt's metatable; mt then becomes the global
            // BinaryReader and the final pop drops the class table.
            LuaDLL.lua_setmetatable(L, -2);                               
            LuaDLL.lua_setglobal(L, "BinaryReader");
            LuaDLL.lua_pop(L, 1);
		}
		
			
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Create(IntPtr L)
		{
			// Argument 1 must be userdata registered in objs as an Octets; an unknown address
			// raises a Lua error and nothing is wrapped.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			GNET.Common.Octets obj = null;
			Object val;
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (GNET.Common.Octets)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// The stream spans only the first size() bytes of the array buffer() returns, so spare
			// capacity is never read: a 64-byte array holding 10 bytes yields a BaseStream.Length
			// of 10.
			System.IO.MemoryStream stream = new System.IO.MemoryStream(obj.buffer(),0,obj.size());
			
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            // The reader is handed to Lua under the BinaryReader type name.
            LuaStatic.addGameObject2Lua(L, reader,"BinaryReader");
			return 1;
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreateFromLuaString(IntPtr L)
		{
			try
			{
			// The Lua string at argument 1 arrives as a byte array, so the reader parses its raw
			// bytes; any failure here becomes a Lua error through the catch below.
			byte[] lbuf = LuaDLL.lua_tolstring(L, 1);
			
			System.IO.MemoryStream stream = new System.IO.MemoryStream(lbuf);
            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);
            LuaStatic.addGameObject2Lua(L, reader,"BinaryReader");
            return 1; 
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadBytes(IntPtr L)
		{
			try
			{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			System.IO.BinaryReader obj = null;
			Object val; int count;
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (System.IO.BinaryReader)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// count defaults to 0 when argument 2 is nil, which yields an empty Lua string;
			// lua_tointeger's result is narrowed to int.
			count = 0;
			if(!LuaDLL.lua_isnil(L,2))
			{
				count = (int)LuaDLL.lua_tointeger(L,2);
			}
			
			// BinaryReader.ReadBytes returns fewer bytes near the end of the stream instead of
			// throwing, so count 8 with 3 bytes left gives 3; a negative count throws and lands in
			// the catch.
			byte[] retbytes = obj.ReadBytes(count);
			
			// Passing the explicit length keeps zero bytes inside the Lua string instead of ending
			// it.
			LuaDLL.lua_pushlstring(L ,retbytes,retbytes.Length);
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadUnicodeString(IntPtr L)
		{
			try
			{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			System.IO.BinaryReader obj = null;
			Object val; int count;
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (System.IO.BinaryReader)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			count = 0;
			if(!LuaDLL.lua_isnil(L,2))
			{
				count = (int)LuaDLL.lua_tointeger(L,2);
			}
			
			// count is in bytes, not characters: Encoding.Unicode decodes UTF-16 little-endian, so
			// count 6 yields three code units, and an odd count leaves a trailing byte that forms
			// no whole unit.
			byte[] retbytes = obj.ReadBytes(count);
			string ret = System.Text.Encoding.Unicode.GetString(retbytes);
			LuaDLL.lua_pushstring(L ,ret);
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadAllBytes(IntPtr L)
		{
			try
			{
			// A direct cast rather than as: a missing object returns 0 results, which Lua sees as
			// nil, while an object of another type throws InvalidCastException, which the catch
			// turns into a Lua error.
			System.IO.BinaryReader obj = (System.IO.BinaryReader)Funcs.GetObj( L, 1);
			if(obj==null)
			{
				return 0;
			}
			// Reads whatever remains after the current position, e.g. Length 100 at Position 30
			// gives 70 bytes; at the end it is 0 and an empty string is pushed.
			int len = (int)(obj.BaseStream.Length - obj.BaseStream.Position);
			byte[] retbytes = obj.ReadBytes(len);
			
			LuaDLL.lua_pushlstring(L,retbytes,retbytes.Length);
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadUInt64(IntPtr L)
		{
			try
			{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			System.IO.BinaryReader obj = null;
			Object val;
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (System.IO.BinaryReader)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			// Eight bytes are consumed and sent to Lua as the byte string built by
			// LuaUInt64.UInt64ToBytes rather than as a number, since a double cannot hold every
			// 64-bit integer exactly.
			byte[] ret = LuaUInt64.UInt64ToBytes(obj.ReadUInt64());
			LuaDLL.lua_pushlstring(L ,ret,ret.Length);
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadInt64(IntPtr L)
		{
			// Signed reads reuse the unsigned path: the same eight bytes are consumed and the same
			// byte string is returned, leaving any sign interpretation to the Lua side.
			return ReadUInt64(L);
		}

		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_position(IntPtr L)
		{
			try
			{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			System.IO.BinaryReader obj = null;
			Object val; 
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (System.IO.BinaryReader)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Position is pushed as a double, so Lua can compare it with get_length to see how
			// many bytes remain.
			long ret = obj.BaseStream.Position;
			LuaDLL.lua_pushnumber(L ,ret);
			objs[ptr.ToInt64()] = obj;
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_length(IntPtr L)
		{
			try
			{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			System.IO.BinaryReader obj = null;
			Object val;
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				obj = (System.IO.BinaryReader)val;
			}else{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			long ret = obj.BaseStream.Length;
			LuaDLL.lua_pushnumber(L ,ret);
			objs[ptr.ToInt64()] = obj;
			return 1;
			}catch(Exception e)
			{
				string error = e.ToString();
				LuaStatic.traceback(L, error);
				LuaDLL.lua_error(L);
				return 1;
			}
		}
	}	
}
