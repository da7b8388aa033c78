/*
 * Binds UnityEngine.Resolution, UnityEngine.Resources, RoomSession and RoomSessionTcp to a Lua
 * state through static callbacks that read arguments from the Lua stack, call into C# and push
 * results back. Each class's Register builds a method table, publishes it as global mt<Name>, and
 * wraps it as the __index of a second table published as mtp<Name>. SetMtLink must run after
 * Register, because it reads mt<Name> back and passes it, with a table holding name and __gc, to
 * the Lua function createcstable before publishing global <Name>. Several callbacks find their C#
 * object by using the userdata pointer, as a long, as a key into the objs dictionary that every
 * class shares with LuaStatic. The room-session wrappers add a four-byte type prefix to outgoing
 * payloads and strip it from incoming ones.
 */
using System;

namespace LuaInterface
{
	/// <summary>
	/// Lua wrapper for the UnityEngine.Resolution struct, with a getter and a setter for height,
	/// width and refreshRate.
	/// </summary>
	public class LuaResolution
	{
		public LuaResolution()
		{
		}

		/// <summary>
		/// Same dictionary instance as LuaStatic.objs, so an entry written here replaces what every
		/// other wrapper and Lua see for that userdata.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_height(System.IntPtr L)//returns 1
		{
			UnityEngine.Resolution obj;
			// Argument 1 is the wrapped Resolution; unboxing it yields a copy of the stored
			// struct.
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			LuaDLL.lua_pushinteger(L,obj.height);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_height(System.IntPtr L)//returns 0
		{
			UnityEngine.Resolution obj;
			// Resolution is a value type, so the change below only reaches Lua because the copy is
			// written back under the userdata's pointer key afterwards.
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			obj.height = (System.Int32)(LuaDLL.lua_tointeger(L,2));
			// Writing the modified copy under the same pointer key replaces the boxed value. For
			// example, set_height(r, 1080) copies r, sets height to 1080 and stores that copy, so
			// a later get_height(r) returns 1080.
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			objs[ptr.ToInt64()]=obj;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_width(System.IntPtr L)//returns 1
		{
			UnityEngine.Resolution obj;
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			LuaDLL.lua_pushinteger(L,obj.width);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_width(System.IntPtr L)//returns 0
		{
			UnityEngine.Resolution obj;
			// Same copy-modify-store sequence as set_height, applied to width.
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			obj.width = (System.Int32)(LuaDLL.lua_tointeger(L,2));
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			objs[ptr.ToInt64()]=obj;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_refreshRate(System.IntPtr L)//returns 1
		{
			UnityEngine.Resolution obj;
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			LuaDLL.lua_pushinteger(L,obj.refreshRate);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_refreshRate(System.IntPtr L)//returns 0
		{
			UnityEngine.Resolution obj;
			// Same copy-modify-store sequence as set_height, applied to refreshRate.
			obj = (UnityEngine.Resolution)Funcs.GetObj(L,1);
			obj.refreshRate = (System.Int32)(LuaDLL.lua_tointeger(L,2));
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			objs[ptr.ToInt64()]=obj;
			return 0;
		}
		/// <summary>
		/// Leaves the Lua stack as it found it. Each push followed by setfield(-2) adds one entry
		/// to the new table and leaves the table on top again. unbind is mapped to
		/// LuaStatic.removeGameObjectFrameCache.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_height);
			LuaDLL.lua_setfield(L,-2,"get_height");
			LuaDLL.lua_pushstdcallcfunction(L,set_height);
			LuaDLL.lua_setfield(L,-2,"set_height");
			LuaDLL.lua_pushstdcallcfunction(L,get_width);
			LuaDLL.lua_setfield(L,-2,"get_width");
			LuaDLL.lua_pushstdcallcfunction(L,set_width);
			LuaDLL.lua_setfield(L,-2,"set_width");
			LuaDLL.lua_pushstdcallcfunction(L,get_refreshRate);
			LuaDLL.lua_setfield(L,-2,"get_refreshRate");
			LuaDLL.lua_pushstdcallcfunction(L,set_refreshRate);
			LuaDLL.lua_setfield(L,-2,"set_refreshRate");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// The duplicate is consumed by setglobal, so the method table stays on the stack for
			// the __index step.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtResolution");
			// The second table's __index points at the method table, and the second table becomes
			// mtpResolution. The final pop removes the method table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpResolution");
			LuaDLL.lua_pop(L,1);
		}
		/// <summary>
		/// Of these wrappers, only Resolution also gives mtResolution the metatable mtpValueType,
		/// so keys missing from mtResolution are resolved through mtpValueType.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtResolution");
			LuaDLL.lua_getglobal(L, "mtpValueType");
			LuaDLL.lua_setmetatable(L, -2);
			// Info table that becomes global Resolution. It holds the type name and routes __gc to
			// LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"Resolution");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			// Stack here is mt(-4), info(-3), empty(-2), createcstable(-1). Each pushvalue(-4)
			// picks the next original, so createcstable is called as (mt, info, empty).
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// pcall has popped the function and its three arguments, so the empty table, as filled
			// by createcstable, becomes info's metatable. Global Resolution then takes info, and
			// the pop removes mt.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"Resolution");
			LuaDLL.lua_pop(L, 1);
		}
	}
	/// <summary>
	/// Lua wrapper for the static UnityEngine.Resources API. No callback reads an instance from
	/// slot 1.
	/// </summary>
	public class LuaResources
	{
		public LuaResources()
		{
		}

		public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Load(System.IntPtr L)//returns 1
		{
			System.String arg0;
		arg0 = null;
			// Slot 1 is the resource path.
			arg0 = LuaDLL.lua_tostring(L,1);

			UnityEngine.Object result = UnityEngine.Resources.Load(arg0);

			// The pushed class name defaults to the loaded object's runtime type name. An optional
			// string in slot 2 overrides it, for example Load("ui/icon", "Texture2D").
			System.String __className__ = result==null?string.Empty:result.GetType().Name;
			if (LuaDLL.lua_isstring(L,2))
			{
				__className__ = LuaDLL.lua_tostring(L,2);
			}
			// A failed load (null result) is pushed with an empty class name, and any override is
			// ignored.
			if(result == null){
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}else{
				LuaStatic.addGameObject2Lua(L, result, __className__);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int UnloadAsset(System.IntPtr L)//returns 0
		{
			UnityEngine.Object arg0;
			// A nil argument is passed through as null rather than looked up.
			if (!LuaDLL.lua_isnil(L,1)) {
				arg0=(UnityEngine.Object)Funcs.GetObj(L,1);
			}
			else {
				arg0=null;
			}

			UnityEngine.Resources.UnloadAsset(arg0);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int UnloadUnusedAssets(System.IntPtr L)//returns 1
		{
			UnityEngine.AsyncOperation result = UnityEngine.Resources.UnloadUnusedAssets();

			System.String __className__ = result==null?string.Empty:result.GetType().Name;
			// This function takes no input, so the optional class-name override is read from slot
			// 1 instead of slot 2.
			if (LuaDLL.lua_isstring(L,1))
			{
				__className__ = LuaDLL.lua_tostring(L,1);
			}
			if(result == null){
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}else{
				LuaStatic.addGameObject2Lua(L, result, __className__);
			}
			return 1;
		}
		/// <summary>
		/// Same table layout as LuaResolution.Register, with globals mtResources and mtpResources.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,Load);
			LuaDLL.lua_setfield(L,-2,"Load");
			LuaDLL.lua_pushstdcallcfunction(L,UnloadAsset);
			LuaDLL.lua_setfield(L,-2,"UnloadAsset");
			LuaDLL.lua_pushstdcallcfunction(L,UnloadUnusedAssets);
			LuaDLL.lua_setfield(L,-2,"UnloadUnusedAssets");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtResources");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpResources");
			LuaDLL.lua_pop(L,1);
		}
		/// <summary>
		/// Same stack sequence as LuaResolution.SetMtLink, without the mtpValueType link.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtResources");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"Resources");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"Resources");
			LuaDLL.lua_pop(L, 1);
		}
	}
	/// <summary>
	/// Lua wrapper for RoomSession. It combines static security flags, instance calls found through
	/// Funcs.GetObj, and the Tick/SendLuaProtocol/GetProtocols callbacks that read objs directly.
	/// </summary>
	public class LuaRoomSession
	{
		public LuaRoomSession()
		{
		}

		public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_siRoomSecurity(System.IntPtr L)//returns 1
		{
			// siRoomSecurity is static, so there is no instance argument; the setter reads its
			// value from slot 1.
			LuaDLL.lua_pushboolean(L,RoomSession.siRoomSecurity);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_siRoomSecurity(System.IntPtr L)//returns 0
		{
			RoomSession.siRoomSecurity = (System.Boolean)(LuaDLL.lua_toboolean(L,1));
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_soRoomSecurity(System.IntPtr L)//returns 1
		{
			LuaDLL.lua_pushboolean(L,RoomSession.soRoomSecurity);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_soRoomSecurity(System.IntPtr L)//returns 0
		{
			RoomSession.soRoomSecurity = (System.Boolean)(LuaDLL.lua_toboolean(L,1));
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReConnectToServer(System.IntPtr L)//returns 0
		{
			// If slot 1 does not resolve to a RoomSession, `as` yields null and a traceback plus
			// Lua error are raised instead of calling the method.
			RoomSession obj = Funcs.GetObj(L,1) as RoomSession;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String ip;
			ip=null;
			// Arguments are ip, port, username and password, in slots 2 to 5.
			ip = LuaDLL.lua_tostring(L,2);
			System.Int32 port;
			port=0;
			port = (System.Int32)LuaDLL.lua_tointeger(L,3);
			System.String username;
			username=null;
			username = LuaDLL.lua_tostring(L,4);
			System.String password;
			password=null;
			password = LuaDLL.lua_tostring(L,5);
			obj.ReConnectToServer(ip,port,username,password);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ConnectToServer(System.IntPtr L)//returns 0
		{
			RoomSession obj = Funcs.GetObj(L,1) as RoomSession;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String ip;
			ip=null;
			ip = LuaDLL.lua_tostring(L,2);
			System.Int32 port;
			port=0;
			port = (System.Int32)LuaDLL.lua_tointeger(L,3);
			System.String username;
			username=null;
			username = LuaDLL.lua_tostring(L,4);
			System.String password;
			password=null;
			password = LuaDLL.lua_tostring(L,5);
			obj.ConnectToServer(ip,port,username,password);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Close(System.IntPtr L)//returns 0
		{
			RoomSession obj = Funcs.GetObj(L,1) as RoomSession;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.Close();

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Instance(System.IntPtr L)//returns 1
		{
			RoomSession result = RoomSession.Instance();

			System.String __className__ = result==null?string.Empty:result.GetType().Name;
			// An optional string in slot 1 overrides the class name attached to the pushed
			// instance.
			if (LuaDLL.lua_isstring(L,1))
			{
				__className__ = LuaDLL.lua_tostring(L,1);
			}
			if(result == null){
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}else{
				LuaStatic.addGameObject2Lua(L, result, __className__);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetPintTime(System.IntPtr L)//returns 1
		{
			RoomSession obj = Funcs.GetObj(L,1) as RoomSession;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// The integer from GetPintTime is pushed unchanged as a Lua integer.
			System.Int32 result = obj.GetPintTime();

			LuaDLL.lua_pushinteger(L,result);
			return 1;
		}
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_siRoomSecurity);
			LuaDLL.lua_setfield(L,-2,"get_siRoomSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,set_siRoomSecurity);
			LuaDLL.lua_setfield(L,-2,"set_siRoomSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,get_soRoomSecurity);
			LuaDLL.lua_setfield(L,-2,"get_soRoomSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,set_soRoomSecurity);
			LuaDLL.lua_setfield(L,-2,"set_soRoomSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,ReConnectToServer);
			LuaDLL.lua_setfield(L,-2,"ReConnectToServer");
			LuaDLL.lua_pushstdcallcfunction(L,ConnectToServer);
			LuaDLL.lua_setfield(L,-2,"ConnectToServer");
			LuaDLL.lua_pushstdcallcfunction(L,Close);
			LuaDLL.lua_setfield(L,-2,"Close");
			LuaDLL.lua_pushstdcallcfunction(L,Instance);
			LuaDLL.lua_setfield(L,-2,"Instance");
			LuaDLL.lua_pushstdcallcfunction(L,GetPintTime);
			LuaDLL.lua_setfield(L,-2,"GetPintTime");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// Tick, SendLuaProtocol and GetProtocols are registered after unbind, so they sit in
			// the same mtRoomSession table as the other methods.
			LuaDLL.lua_pushstdcallcfunction(L,Tick);
			LuaDLL.lua_setfield(L,-2,"Tick");
			LuaDLL.lua_pushstdcallcfunction(L,SendLuaProtocol);
			LuaDLL.lua_setfield(L,-2,"SendLuaProtocol");
			LuaDLL.lua_pushstdcallcfunction(L,GetProtocols);
			LuaDLL.lua_setfield(L,-2,"GetProtocols");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtRoomSession");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpRoomSession");
			LuaDLL.lua_pop(L,1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtRoomSession");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"RoomSession");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"RoomSession");
			LuaDLL.lua_pop(L, 1);
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Tick(System.IntPtr L)//returns 0
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			RoomSession obj=null;
			Object po=null;
			// A missing pointer key raises a Lua error after a traceback. A key holding a
			// non-RoomSession value throws InvalidCastException from the cast.
			if(objs.TryGetValue(ptr.ToInt64(),out po))
				obj=(RoomSession)po;
			else {
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			System.Single dt;
			// The Lua number in slot 2 is narrowed from double to float.
			dt=(float)LuaDLL.lua_tonumber(L,2);
			obj.Tick(dt);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SendLuaProtocol(System.IntPtr L)//returns 0
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			RoomSession obj=null;
			Object po=null;
			if(objs.TryGetValue(ptr.ToInt64(),out po))
				obj=(RoomSession)po;
			else {
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			int Reliable;
			// Arguments: slot 2 selects reliability, slot 3 is an Octets userdata registered in
			// objs, and slot 4 is the protocol type.
			Reliable=LuaDLL.lua_tointeger(L,2);
			GNET.Common.Octets data;
			data=null;
			IntPtr ptrOfData=LuaDLL.lua_touserdata(L,3);
			Int32 Type = LuaDLL.lua_tointeger(L,4);

			Object poOfData=null;
			if(objs.TryGetValue(ptrOfData.ToInt64(),out poOfData))
				{
				data=(GNET.Common.Octets)poOfData;
					// Prepends the four bytes of Type from BitConverter, in machine byte order, so
					// type 5 becomes 05 00 00 00 on a little-endian machine. The insert changes
					// the Octets object stored in objs, so the Lua-held value keeps the prefix
					// after the call.
					data.insert(0, BitConverter.GetBytes(Type), 0, 4);
				}
			else 
				{
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
				}

			// A value of 0 selects SendReliable, and every other value selects SendUnReliable.
			if (Reliable == 0)
			{
				obj.SendReliable(data);
			}
			else {
				obj.SendUnReliable(data);
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetProtocols(System.IntPtr L)//returns 1
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			// A registered value that is not a RoomSession gives null, and the callback then
			// returns no values to Lua.
			RoomSession obj=objs[ptr.ToInt64()] as RoomSession;
			if(obj==null) return 0;

			var list = obj.GetProtocols();
			// The result is one flat array of alternating type and payload. For example, two
			// protocols with types 7 and 9 give {7, data1, 9, data2}, and an empty list gives {}.
			LuaDLL.lua_newtable(L);
			int index = 1;
			foreach (var protoc in list)
			{
				//得到 协议数据
				System.IO.MemoryStream MStream = new System.IO.MemoryStream(protoc.buffer(), 0, protoc.size());
				System.IO.BinaryReader ReaderSteam = new System.IO.BinaryReader(MStream);
				// BinaryReader reads little-endian, taking the first four bytes within size() as
				// the type.
				Int32 Type = ReaderSteam.ReadInt32();
				LuaDLL.lua_pushinteger(L, Type);
				// rawseti stores the value at the current index and pops it, which leaves the
				// result table on top for the next entry.
				LuaDLL.lua_rawseti(L, -2, index);
				index++;
				//protoc type 已改变
				protoc.erase(0, 4);
				LuaStatic.addGameObject2Lua(L, protoc, "Octets");
				LuaDLL.lua_rawseti(L, -2, index);
				index++;
			}
			return 1;
		}
	}
	/// <summary>
	/// Lua wrapper for RoomSessionTcp, mirroring LuaRoomSession. It adds SendKeepAlive and sends
	/// protocols as ZMSMessage objects.
	/// </summary>
	public class LuaRoomSessionTcp
	{
		public LuaRoomSessionTcp()
		{
		}

		public static readonly System.Collections.Generic.Dictionary<long, System.Object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_siRoomTcpSecurity(System.IntPtr L)//returns 1
		{
			LuaDLL.lua_pushboolean(L,RoomSessionTcp.siRoomTcpSecurity);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_siRoomTcpSecurity(System.IntPtr L)//returns 0
		{
			// Static flag, so the value comes from slot 1, as in LuaRoomSession.
			RoomSessionTcp.siRoomTcpSecurity = (System.Boolean)(LuaDLL.lua_toboolean(L,1));
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_soRoomTcpSecurity(System.IntPtr L)//returns 1
		{
			LuaDLL.lua_pushboolean(L,RoomSessionTcp.soRoomTcpSecurity);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_soRoomTcpSecurity(System.IntPtr L)//returns 0
		{
			RoomSessionTcp.soRoomTcpSecurity = (System.Boolean)(LuaDLL.lua_toboolean(L,1));
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReConnectToServer(System.IntPtr L)//returns 0
		{
			// Same null check and argument slots (ip, port, username, password in 2 to 5) as
			// LuaRoomSession.ReConnectToServer.
			RoomSessionTcp obj = Funcs.GetObj(L,1) as RoomSessionTcp;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String ip;
			ip=null;
			ip = LuaDLL.lua_tostring(L,2);
			System.Int32 port;
			port=0;
			port = (System.Int32)LuaDLL.lua_tointeger(L,3);
			System.String username;
			username=null;
			username = LuaDLL.lua_tostring(L,4);
			System.String password;
			password=null;
			password = LuaDLL.lua_tostring(L,5);
			obj.ReConnectToServer(ip,port,username,password);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ConnectToServer(System.IntPtr L)//returns 0
		{
			RoomSessionTcp obj = Funcs.GetObj(L,1) as RoomSessionTcp;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.String ip;
			ip=null;
			ip = LuaDLL.lua_tostring(L,2);
			System.Int32 port;
			port=0;
			port = (System.Int32)LuaDLL.lua_tointeger(L,3);
			System.String username;
			username=null;
			username = LuaDLL.lua_tostring(L,4);
			System.String password;
			password=null;
			password = LuaDLL.lua_tostring(L,5);
			obj.ConnectToServer(ip,port,username,password);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Close(System.IntPtr L)//returns 0
		{
			RoomSessionTcp obj = Funcs.GetObj(L,1) as RoomSessionTcp;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.Close();

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Instance(System.IntPtr L)//returns 1
		{
			RoomSessionTcp result = RoomSessionTcp.Instance();

			System.String __className__ = result==null?string.Empty:result.GetType().Name;
			if (LuaDLL.lua_isstring(L,1))
			{
				__className__ = LuaDLL.lua_tostring(L,1);
			}
			if(result == null){
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}else{
				LuaStatic.addGameObject2Lua(L, result, __className__);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetPintTime(System.IntPtr L)//returns 1
		{
			RoomSessionTcp obj = Funcs.GetObj(L,1) as RoomSessionTcp;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			System.Int32 result = obj.GetPintTime();

			LuaDLL.lua_pushinteger(L,result);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SendKeepAlive(System.IntPtr L)//returns 0
		{
			RoomSessionTcp obj = Funcs.GetObj(L,1) as RoomSessionTcp;
			if(obj==null){
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			System.Boolean keepAlive;
			keepAlive=false;
			// Slot 2 is read as a Lua boolean and passed to SendKeepAlive.
			keepAlive = (System.Boolean)LuaDLL.lua_toboolean(L,2);
			obj.SendKeepAlive(keepAlive);

			return 0;
		}
		/// <summary>
		/// Same layout as LuaRoomSession.Register, with SendKeepAlive added and globals
		/// mtRoomSessionTcp and mtpRoomSessionTcp.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_siRoomTcpSecurity);
			LuaDLL.lua_setfield(L,-2,"get_siRoomTcpSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,set_siRoomTcpSecurity);
			LuaDLL.lua_setfield(L,-2,"set_siRoomTcpSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,get_soRoomTcpSecurity);
			LuaDLL.lua_setfield(L,-2,"get_soRoomTcpSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,set_soRoomTcpSecurity);
			LuaDLL.lua_setfield(L,-2,"set_soRoomTcpSecurity");
			LuaDLL.lua_pushstdcallcfunction(L,ReConnectToServer);
			LuaDLL.lua_setfield(L,-2,"ReConnectToServer");
			LuaDLL.lua_pushstdcallcfunction(L,ConnectToServer);
			LuaDLL.lua_setfield(L,-2,"ConnectToServer");
			LuaDLL.lua_pushstdcallcfunction(L,Close);
			LuaDLL.lua_setfield(L,-2,"Close");
			LuaDLL.lua_pushstdcallcfunction(L,Instance);
			LuaDLL.lua_setfield(L,-2,"Instance");
			LuaDLL.lua_pushstdcallcfunction(L,GetPintTime);
			LuaDLL.lua_setfield(L,-2,"GetPintTime");
			LuaDLL.lua_pushstdcallcfunction(L,SendKeepAlive);
			LuaDLL.lua_setfield(L,-2,"SendKeepAlive");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			LuaDLL.lua_pushstdcallcfunction(L,Tick);
			LuaDLL.lua_setfield(L,-2,"Tick");
			LuaDLL.lua_pushstdcallcfunction(L,SendLuaProtocol);
			LuaDLL.lua_setfield(L,-2,"SendLuaProtocol");
			LuaDLL.lua_pushstdcallcfunction(L,GetProtocols);
			LuaDLL.lua_setfield(L,-2,"GetProtocols");
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtRoomSessionTcp");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpRoomSessionTcp");
			LuaDLL.lua_pop(L,1);
		}
		/// <summary>
		/// Same stack sequence as LuaResolution.SetMtLink, without the mtpValueType link,
		/// publishing global RoomSessionTcp.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtRoomSessionTcp");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"RoomSessionTcp");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"RoomSessionTcp");
			LuaDLL.lua_pop(L, 1);
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Tick(System.IntPtr L)//returns 0
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			RoomSessionTcp obj=null;
			Object po=null;
			// Same lookup rules as LuaRoomSession.Tick: a missing key raises a Lua error, and a
			// mismatched type throws InvalidCastException.
			if(objs.TryGetValue(ptr.ToInt64(),out po))
				obj=(RoomSessionTcp)po;
			else {
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			System.Single dt;
			dt=(float)LuaDLL.lua_tonumber(L,2);
			obj.Tick(dt);

			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SendLuaProtocol(System.IntPtr L)//returns 0
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			RoomSessionTcp obj=null;
			Object po=null;
			if(objs.TryGetValue(ptr.ToInt64(),out po))
				obj=(RoomSessionTcp)po;
			else {
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}

			int Reliable;
			Reliable=LuaDLL.lua_tointeger(L,2);
			GNET.Common.Octets data;
			data=null;
			IntPtr ptrOfData=LuaDLL.lua_touserdata(L,3);
			Int32 Type = LuaDLL.lua_tointeger(L, 4);

			Object poOfData=null;
			if(objs.TryGetValue(ptrOfData.ToInt64(),out poOfData))
			{
				data=(GNET.Common.Octets)poOfData;
				// Type's four bytes are prepended in place, as in LuaRoomSession.SendLuaProtocol,
				// so the Lua-held Octets keeps the prefix.
				data.insert(0, BitConverter.GetBytes(Type), 0, 4);
			}
			else 
			{
				LuaStatic.traceback(L,"Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
				
			// The payload is sent inside a ZMSMessage whose flag part is a newly constructed
			// Octets, through SendNetData.
			GNET.Common.Octets flag = new GNET.Common.Octets();
			GNET.ZMSMessage message = new GNET.ZMSMessage(flag,data);
			obj.SendNetData(message);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetProtocols(System.IntPtr L)//returns 1
		{
			//reference mode
			IntPtr ptr=LuaDLL.lua_touserdata(L,1);
			// A registered non-RoomSessionTcp value gives null, and the callback then returns no
			// values.
			RoomSessionTcp obj=objs[ptr.ToInt64()] as RoomSessionTcp;
			if(obj==null) return 0;

			var list = obj.GetProtocols();
			LuaDLL.lua_newtable(L);
			int index = 1;
			foreach (var dataMes in list)
			{
				// Each list entry is a message, and its Octets from GetData carries the type
				// prefix that is read and stripped below.
				GNET.Common.Octets mesData = dataMes.GetData();
				//得到 协议数据
				System.IO.MemoryStream MStream = new System.IO.MemoryStream(mesData.buffer(), 0, mesData.size());
				System.IO.BinaryReader ReaderSteam = new System.IO.BinaryReader(MStream);
				// Read little-endian by BinaryReader, then stored at the odd index of the flat
				// result, as {type, data, type, data, ...}.
				Int32 Type = ReaderSteam.ReadInt32();
				LuaDLL.lua_pushinteger(L, Type);
				LuaDLL.lua_rawseti(L, -2, index);
				index++;

				//ZMSMessage 已改变
				mesData.erase(0, 4);

				// Pushed with class name "Octets" after the four prefix bytes are erased, then
				// stored at the following even index.
				LuaStatic.addGameObject2Lua(L, mesData, "Octets");
				LuaDLL.lua_rawseti(L, -2, index);
				index++;
			}

			return 1;
		}
	}
}
