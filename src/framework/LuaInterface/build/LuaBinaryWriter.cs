/*
 * Lets Lua scripts write binary data through a C# BinaryWriter backed by a MemoryStream, by
 * exposing a table of C callbacks that write primitives, raw byte strings, 64-bit values and
 * Octets. Register builds that method table, publishes it as the global mtBinaryWriter, and builds
 * a second table, mtpBinaryWriter, whose __index points at it. SetMtLink must run after Register,
 * because it reads mtBinaryWriter back to build the global BinaryWriter table. Every write
 * callback takes the writer at stack index 1 and the value at index 2. The writer is found either
 * through Funcs.GetObj or by looking up its userdata address in the shared objs map. ToOctets then
 * hands the bytes written so far back to Lua as an Octets.
 */
using System;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System.IO;
using GNET.Common;


namespace LuaInterface
{
    public class LuaBinaryWriter
    {

        /// <summary>
        /// This is the same dictionary instance as LuaStatic.objs, keyed by userdata address as a
        /// long. ToOctets, WriteBytes, WriteUInt64 and WriteOctets find their Lua arguments' C#
        /// objects through it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        public LuaBinaryWriter()
        {
        }
	/// <summary>
	/// Called from Lua as writer:WriteBoolean(v) and returns no results. If index 1 does not
	/// resolve to a BinaryWriter, it pushes a traceback and raises a Lua error. lua_toboolean
	/// treats nil and false as false and every other value as true, and BinaryWriter writes the
	/// result as one byte.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteBoolean(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool enc = false;
            enc = LuaDLL.lua_toboolean(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteByte(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            byte enc = 0;
            // The cast keeps only the low 8 bits in C#'s default unchecked context, so 300 is
            // written as 44.
            enc = (byte)LuaDLL.lua_tointeger(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteDouble(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            double enc = 0;
            // BinaryWriter writes the double as 8 little-endian bytes.
            enc = (double)LuaDLL.lua_tonumber(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteSingle(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            float enc = 0;
            // Narrowing to float can round the value, and it is then written as 4 bytes.
            enc = (float)LuaDLL.lua_tonumber(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteInt32(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int enc = 0;
            // BinaryWriter writes 4 little-endian bytes, so 1 becomes 01 00 00 00.
            enc = (int)LuaDLL.lua_tointeger(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteSByte(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            sbyte enc = 0;
            // Only the low 8 bits survive, so 200 becomes -56.
            enc = (sbyte)LuaDLL.lua_tointeger(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteInt16(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            short enc = 0;
            // Only the low 16 bits survive, so 40000 becomes -25536, written as 2 bytes.
            enc = (short)LuaDLL.lua_tointeger(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteUInt32(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            uint enc = 0;
            // The Lua number arrives as a double, and an in-range value is truncated toward zero,
            // so 3.9 is written as 3.
            enc = (uint)LuaDLL.lua_tonumber(L, 2);
            this_enc.Write(enc);
            return 0;
        }

	[MonoPInvokeCallback(typeof(lua_CFunction))]
       	public static int WriteUInt16(IntPtr L)
        {
            BinaryWriter this_enc = Funcs.GetObj(L, 1) as BinaryWriter;
            if (this_enc == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            ushort enc = 0;
            // As in WriteUInt32, an in-range fraction is truncated, and the result is written as 2
            // bytes.
            enc = (ushort)LuaDLL.lua_tonumber(L, 2);
            this_enc.Write(enc);
            return 0;
        }

        /// <summary>
        /// Leaves the Lua stack as it found it. The method table is duplicated before the global is
        /// set, so a copy stays on the stack to become the __index of mtpBinaryWriter, and the
        /// final pop removes that copy.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteBoolean));
            LuaDLL.lua_setfield(L, -2, "WriteBoolean");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteByte));
            LuaDLL.lua_setfield(L, -2, "WriteByte");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteDouble));
            LuaDLL.lua_setfield(L, -2, "WriteDouble");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteSingle));
            LuaDLL.lua_setfield(L, -2, "WriteSingle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteInt32));
            LuaDLL.lua_setfield(L, -2, "WriteInt32");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteSByte));
            LuaDLL.lua_setfield(L, -2, "WriteSByte");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteInt16));
            LuaDLL.lua_setfield(L, -2, "WriteInt16");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteUInt32));
            LuaDLL.lua_setfield(L, -2, "WriteUInt32");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteUInt16));
            LuaDLL.lua_setfield(L, -2, "WriteUInt16");
			// The Lua name unbind is served by a shared LuaStatic callback, not by a method of
			// this class.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Create));
            LuaDLL.lua_setfield(L, -2, "Create");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ToOctets));
            LuaDLL.lua_setfield(L, -2, "ToOctets");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteBytes));
            LuaDLL.lua_setfield(L, -2, "WriteBytes");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteInt64));
            LuaDLL.lua_setfield(L, -2, "WriteInt64");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteUInt64));
            LuaDLL.lua_setfield(L, -2, "WriteUInt64");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(WriteOctets));
            LuaDLL.lua_setfield(L, -2, "WriteOctets");
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtBinaryWriter");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpBinaryWriter");
            LuaDLL.lua_pop(L, 1);
        }
		/// <summary>
		/// Stack trace: [M] then [M T], where T gets name and __gc, then [M T C]. Pushing the
		/// values at -4 three times passes M, T and C to createcstable. The pcall's result is not
		/// checked. setmetatable then pops C and makes it T's metatable, T becomes the global
		/// BinaryWriter, and the last pop removes M.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtBinaryWriter");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "BinaryWriter");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "BinaryWriter");
			LuaDLL.lua_pop(L, 1);
		}
		/// <summary>
		/// Starts from an empty, growable MemoryStream. It pushes one userdata registered under the
		/// BinaryWriter type name and returns that single result.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Create(IntPtr L)
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(ms);
			LuaStatic.addGameObject2Lua(L, bw, "BinaryWriter");
            return 1;
		}
		/// <summary>
		/// A MemoryStream built over an existing array has a fixed size. Writes start at position 0
		/// and overwrite the given bytes, and writing past the array's length throws. The bytes are
		/// logged as a hyphenated hex dump before use.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int CreateFromLuaString(IntPtr L)
		{
			var bytes = LuaDLL.lua_tolstring(L, 1);
			Debug.Log(BitConverter.ToString(bytes));
			var ms = new MemoryStream(bytes);
			var bw = new BinaryWriter(ms);
			LuaStatic.addGameObject2Lua(L, bw, "BinaryWriter");
            return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ToOctets(IntPtr L)
		{
			// Resolves the writer by the raw userdata address of argument 1. An address missing
			// from objs raises a Lua error.
			IntPtr selfHandle = LuaDLL.lua_touserdata(L, 1);
			BinaryWriter bw = null;
			object obj = null;
			if (objs.TryGetValue(selfHandle.ToInt64(), out obj))
			{
				bw = (BinaryWriter)obj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Relies on the writer wrapping a MemoryStream, as the writers made by Create do.
			var ms = (MemoryStream)bw.BaseStream;
			// GetBuffer returns the stream's whole internal array, which can be longer than the
			// data. Length limits the Octets to the bytes actually written, for example 5 of a
			// larger buffer after five WriteByte calls.
			Octets octets = new Octets(ms.GetBuffer(), 0, (int)ms.Length);
			LuaStatic.addGameObject2Lua(L, octets, "Octets");
            return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int WriteBytes(IntPtr L)
		{
			IntPtr selfHandle = LuaDLL.lua_touserdata(L, 1);
			BinaryWriter bw = null;
			object obj = null;
			if (objs.TryGetValue(selfHandle.ToInt64(), out obj))
			{
				bw = (BinaryWriter)obj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			int len;
			// The length comes back separately because Lua strings may contain zero bytes. Copying
			// by len keeps them, and an empty string copies and writes nothing.
			IntPtr strPtr = LuaDLL.lua_tolstring(L, 2, out len);
			byte[] strArr = new byte[len];
			System.Runtime.InteropServices.Marshal.Copy(strPtr, strArr, 0 ,len);
			// Writes the raw bytes with no length prefix, so the reader must know the count.
			bw.Write(strArr);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int WriteUInt64(IntPtr L)
		{
			IntPtr selfHandle = LuaDLL.lua_touserdata(L, 1);
			BinaryWriter bw = null;
			object obj = null;
			if (objs.TryGetValue(selfHandle.ToInt64(), out obj))
			{
				bw = (BinaryWriter)obj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			int len;
			// The 64-bit value arrives as a Lua string of bytes. LuaUInt64.BytesToUInt64 turns it
			// into a ulong, which BinaryWriter writes as 8 bytes.
			IntPtr strPtr = LuaDLL.lua_tolstring(L, 2, out len);
			byte[] strArr = new byte[len];
			System.Runtime.InteropServices.Marshal.Copy(strPtr, strArr, 0 ,len);
			bw.Write(LuaUInt64.BytesToUInt64(strArr));
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int WriteInt64(IntPtr L)
		{
			// Signed values go through the same string-to-ulong path, so the output is the same
			// 8-byte form that WriteUInt64 produces.
			return WriteUInt64(L);
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int WriteOctets(IntPtr L)
		{
			IntPtr selfHandle = LuaDLL.lua_touserdata(L, 1);
			BinaryWriter bw = null;
			object obj = null;
			if (objs.TryGetValue(selfHandle.ToInt64(), out obj))
			{
				bw = (BinaryWriter)obj;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			Octets os = null;
			// The second argument is also resolved by its userdata address. A missing entry raises
			// a Lua error, and an entry that is not an Octets makes the cast throw.
			IntPtr selfHandle2 = LuaDLL.lua_touserdata(L, 2);
			object obj2 = null;
			if (objs.TryGetValue(selfHandle2.ToInt64(), out obj2))
			{
				os = (Octets)obj2;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Writes the first size() bytes of the Octets buffer with no length prefix.
			bw.Write((os).buffer(), 0, (os).size());
			return 0;
		}
	}
}
