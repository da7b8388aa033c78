/*
 * Exposes GNET.Common.OctetsStream to Lua through static lua_CFunction callbacks: the stream
 * functions read the stream userdata from slot 1 and any argument from slot 2, call the matching
 * stream method, and push any result. Register puts every callback into one method table,
 * publishes it as the global mtOctetsStream, and builds mtpOctetsStream, whose __index points at
 * that table. SetMtLink must run after Register and after mtpOctets exists: it chains the method
 * table to mtpOctets and publishes the global OctetsStream. The 64-bit functions move values as
 * byte strings and find their stream through the shared objs dictionary, keyed by userdata
 * address.
 */
using System;
using GNET.Common;
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Stateless apart from objs; every callback takes the Lua state and returns how many values it
    /// left on the stack.
    /// </summary>
    public class LuaOctetsStream
    {
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, not a copy, so entries written here are
        /// seen there. Keys are userdata addresses from lua_touserdata widened to long.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(lua_CFunction))]
    	public static  int wrap(IntPtr L)
	{
	     // A nil slot 1 passes null to OctetsStream.wrap; any other value is cast to Octets, which
	     // throws InvalidCastException if the object is some other type.
	     GNET.Common.Octets octets_ = null;
            if (!LuaDLL.lua_isnil(L,1))
            {
                octets_ = (GNET.Common.Octets)Funcs.GetObj(L,1);
            }else {
                octets_ = null;
            }
	     GNET.Common.OctetsStream obj = GNET.Common.OctetsStream.wrap(octets_);
	     // The pushed class name defaults to the runtime type name; a string in slot 2 overrides
	     // it.
	     string className = obj == null ? string.Empty : obj.GetType().Name;
	     if (LuaDLL.lua_isstring(L, 2))
            {
		className = LuaDLL.lua_tostring(L, 2);
	     }
            // Both branches push exactly one value, which is what the return of 1 tells Lua.
            if (obj == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, obj, className);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_byte(IntPtr L)
	{
            // With `as`, a missing object and an object of another type both give null, so a call
            // through "." without self also lands here. Every function that takes a stream in slot
            // 1, apart from the 64-bit ones, repeats this guard before touching the stream.
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     byte ret = octetsstream.unmarshal_byte();
	     // A byte reaches Lua as an integer from 0 to 255.
	     LuaDLL.lua_pushinteger(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_sbyte(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     sbyte ret = octetsstream.unmarshal_sbyte();
	     // Sign is kept, so Lua sees values from -128 to 127.
	     LuaDLL.lua_pushinteger(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_boolean(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     bool ret = octetsstream.unmarshal_boolean();
	     // Pushed as a real Lua boolean, not as 0 or 1.
	     LuaDLL.lua_pushboolean(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_short(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     short ret = octetsstream.unmarshal_short();
	     LuaDLL.lua_pushinteger(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_ushort(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     ushort ret = octetsstream.unmarshal_ushort();
	     // ushort goes through lua_pushnumber rather than lua_pushinteger, as uint, float and
	     // double do below.
	     LuaDLL.lua_pushnumber(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_int(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     int ret = octetsstream.unmarshal_int();
	     LuaDLL.lua_pushinteger(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_uint(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     uint ret = octetsstream.unmarshal_uint();
	     // Pushed as a Lua number, so a value above the int range such as 4000000000 is not turned
	     // negative on the way out.
	     LuaDLL.lua_pushnumber(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_float(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     float ret = octetsstream.unmarshal_float();
	     // The float is widened to double for pushing, so 0.1f reaches Lua as 0.100000001490116
	     // rather than 0.1.
	     LuaDLL.lua_pushnumber(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_double(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     double ret = octetsstream.unmarshal_double();
	     LuaDLL.lua_pushnumber(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_Octets(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
            // Octets come back as userdata; an optional class name for the pushed object is read
            // from slot 2, as in wrap.
            GNET.Common.Octets ret = octetsstream.unmarshal_Octets();
	     string className = ret == null ? string.Empty : ret.GetType().Name;
	     if (LuaDLL.lua_isstring(L, 2))
            {
		className = LuaDLL.lua_tostring(L, 2);
	     }
            if (ret == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, ret, className);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int uncompact_uint32(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     uint ret = octetsstream.uncompact_uint32();
	     // The compact unsigned result is pushed as a number like unmarshal_uint; the signed form
	     // below uses lua_pushinteger like unmarshal_int.
	     LuaDLL.lua_pushnumber(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int uncompact_sint32(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
	     int ret = octetsstream.uncompact_sint32();
	     LuaDLL.lua_pushinteger(L, ret);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_byte(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          byte x;
	     // The cast keeps the low 8 bits without a range check, so 300 is written as 44 and -1 as
	     // 255.
	     x = (byte)LuaDLL.lua_tointeger(L, 2);
	     octetsstream.marshal_byte(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_sbyte(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          sbyte x;
	     // Out-of-range input wraps, so 200 is written as -56.
	     x = (sbyte)LuaDLL.lua_tointeger(L, 2);
	     octetsstream.marshal_sbyte(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_boolean(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          bool x;
	     // Lua truthiness applies: only nil and false give false, so a Lua 0 marshals as true.
	     x = LuaDLL.lua_toboolean(L, 2);
	     octetsstream.marshal_boolean(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_short(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          short x;
	     // The cast keeps the low 16 bits, so 70000 is written as 4464.
	     x = (short)LuaDLL.lua_tointeger(L, 2);
	     octetsstream.marshal_short(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_ushort(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          ushort x;
	     // Read as a Lua number, not an integer; the cast drops any fraction toward zero, so 3.7
	     // is written as 3.
	     x = (ushort)LuaDLL.lua_tonumber(L, 2);
	     octetsstream.marshal_ushort(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_int(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          int x;
	     // No narrowing cast here: the value from lua_tointeger goes straight to marshal_int.
	     x = LuaDLL.lua_tointeger(L, 2);
	     octetsstream.marshal_int(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_uint(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          uint x;
	     // Read as a number so values above the int range, such as 3000000000, can be passed; a
	     // fraction is dropped as in marshal_ushort.
	     x = (uint)LuaDLL.lua_tonumber(L, 2);
	     octetsstream.marshal_uint(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_float(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          float x;
	     // The Lua number is narrowed to float, so digits beyond float precision are lost before
	     // marshaling.
	     x = (float)LuaDLL.lua_tonumber(L, 2);
	     octetsstream.marshal_float(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_double(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          double x;
	     x = (double)LuaDLL.lua_tonumber(L, 2);
	     octetsstream.marshal_double(x);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_Octets(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
            GNET.Common.Octets o;
            // A nil slot 2 passes null to marshal_Octets; anything else must be an Octets, or the
            // cast throws.
            if (!LuaDLL.lua_isnil(L,2))
            {
                o = (GNET.Common.Octets)Funcs.GetObj(L,2);
            }else {
                o = null;
            }
	     octetsstream.marshal_Octets(o);
	     return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int compact_uint32(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          uint x;
	     x = (uint)LuaDLL.lua_tonumber(L, 2);
	     // compact_uint32 returns a stream, and it is pushed back so Lua can chain calls. Slot 2
	     // holds the value, so the optional class name comes from slot 3.
	     GNET.Common.OctetsStream obj = octetsstream.compact_uint32(x);
	     string className = obj == null ? string.Empty : obj.GetType().Name;
	     if (LuaDLL.lua_isstring(L, 3))
            {
		className = LuaDLL.lua_tostring(L, 3);
	     }
            if (obj == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, obj, className);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int compact_sint32(IntPtr L)
	{
            GNET.Common.OctetsStream octetsstream = Funcs.GetObj(L,1) as GNET.Common.OctetsStream;
            if (octetsstream == null) {
                    LuaStatic.traceback(L, "nullobj call");
		    LuaDLL.lua_error(L);
		    return 1;
            }
          int x;
	     x = LuaDLL.lua_tointeger(L, 2);
	     // The same as compact_uint32 but for a signed value read with lua_tointeger; the class
	     // name again comes from slot 3.
	     GNET.Common.OctetsStream obj = octetsstream.compact_sint32(x);
	     string className = obj == null ? string.Empty : obj.GetType().Name;
	     if (LuaDLL.lua_isstring(L, 3))
            {
		className = LuaDLL.lua_tostring(L, 3);
	     }
            if (obj == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, obj, className);
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int OctetsStream(IntPtr L)
	{
	     // Constructor callbacks take no self. The object is always pushed under the fixed name
	     // "OctetsStream", with no slot for overriding it.
	     GNET.Common.OctetsStream obj = new GNET.Common.OctetsStream();
	     LuaStatic.addGameObject2Lua(L, obj, "OctetsStream");
	     return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int OctetsStream2(IntPtr L)
	{
            // The stream is built over the given Octets, or over null when slot 1 is nil; a
            // non-Octets object throws on the cast.
            GNET.Common.Octets o;
            if (!LuaDLL.lua_isnil(L,1))
            {
                o = (GNET.Common.Octets)Funcs.GetObj(L,1);
            }else {
                o = null;
            }
	     GNET.Common.OctetsStream obj = new GNET.Common.OctetsStream(o);
	     LuaStatic.addGameObject2Lua(L, obj, "OctetsStream");
	     return 1;
	}

	/// <summary>
	/// The method table stays at stack index -1 while each lua_setfield(L, -2, ...) pops the pushed
	/// function into it. The stack is left as it was found.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
LuaDLL.lua_pushstdcallcfunction(L, wrap);
LuaDLL.lua_setfield(L, -2, "wrap");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_byte);
LuaDLL.lua_setfield(L, -2, "unmarshal_byte");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_sbyte);
LuaDLL.lua_setfield(L, -2, "unmarshal_sbyte");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_boolean);
LuaDLL.lua_setfield(L, -2, "unmarshal_boolean");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_short);
LuaDLL.lua_setfield(L, -2, "unmarshal_short");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_ushort);
LuaDLL.lua_setfield(L, -2, "unmarshal_ushort");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_int);
LuaDLL.lua_setfield(L, -2, "unmarshal_int");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_uint);
LuaDLL.lua_setfield(L, -2, "unmarshal_uint");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_float);
LuaDLL.lua_setfield(L, -2, "unmarshal_float");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_double);
LuaDLL.lua_setfield(L, -2, "unmarshal_double");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_Octets);
LuaDLL.lua_setfield(L, -2, "unmarshal_Octets");

LuaDLL.lua_pushstdcallcfunction(L, uncompact_uint32);
LuaDLL.lua_setfield(L, -2, "uncompact_uint32");

LuaDLL.lua_pushstdcallcfunction(L, uncompact_sint32);
LuaDLL.lua_setfield(L, -2, "uncompact_sint32");

LuaDLL.lua_pushstdcallcfunction(L, marshal_byte);
LuaDLL.lua_setfield(L, -2, "marshal_byte");

LuaDLL.lua_pushstdcallcfunction(L, marshal_sbyte);
LuaDLL.lua_setfield(L, -2, "marshal_sbyte");

LuaDLL.lua_pushstdcallcfunction(L, marshal_boolean);
LuaDLL.lua_setfield(L, -2, "marshal_boolean");

LuaDLL.lua_pushstdcallcfunction(L, marshal_short);
LuaDLL.lua_setfield(L, -2, "marshal_short");

LuaDLL.lua_pushstdcallcfunction(L, marshal_ushort);
LuaDLL.lua_setfield(L, -2, "marshal_ushort");

LuaDLL.lua_pushstdcallcfunction(L, marshal_int);
LuaDLL.lua_setfield(L, -2, "marshal_int");

LuaDLL.lua_pushstdcallcfunction(L, marshal_uint);
LuaDLL.lua_setfield(L, -2, "marshal_uint");

LuaDLL.lua_pushstdcallcfunction(L, marshal_float);
LuaDLL.lua_setfield(L, -2, "marshal_float");

LuaDLL.lua_pushstdcallcfunction(L, marshal_double);
LuaDLL.lua_setfield(L, -2, "marshal_double");

LuaDLL.lua_pushstdcallcfunction(L, marshal_Octets);
LuaDLL.lua_setfield(L, -2, "marshal_Octets");

LuaDLL.lua_pushstdcallcfunction(L, compact_uint32);
LuaDLL.lua_setfield(L, -2, "compact_uint32");

LuaDLL.lua_pushstdcallcfunction(L, compact_sint32);
LuaDLL.lua_setfield(L, -2, "compact_sint32");

LuaDLL.lua_pushstdcallcfunction(L, OctetsStream);
LuaDLL.lua_setfield(L, -2, "OctetsStream");

LuaDLL.lua_pushstdcallcfunction(L, OctetsStream2);
LuaDLL.lua_setfield(L, -2, "OctetsStream2");

// The table's "unbind" field runs LuaStatic.removeGameObjectFrameCache.
LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
LuaDLL.lua_setfield(L, -2, "unbind");

LuaDLL.lua_pushstdcallcfunction(L, marshal_long);
LuaDLL.lua_setfield(L, -2, "marshal_long");

LuaDLL.lua_pushstdcallcfunction(L, marshal_ulong);
LuaDLL.lua_setfield(L, -2, "marshal_ulong");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_long);
LuaDLL.lua_setfield(L, -2, "unmarshal_long");

LuaDLL.lua_pushstdcallcfunction(L, unmarshal_ulong);
LuaDLL.lua_setfield(L, -2, "unmarshal_ulong");
		// A copy is pushed because lua_setglobal pops its value, and the table is still needed for
		// __index below.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtOctetsStream");
		// Stack is now [methods, proto]; pushing -2 copies the method table, so proto.__index
		// becomes the method table.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpOctetsStream");
		// Only the method table is left after mtpOctetsStream is set, and this pop removes it.
		LuaDLL.lua_pop(L, 1);
	}

	public static void SetMtLink(IntPtr L)
	{

		// Reads the globals Register set, so calling this before Register pushes nil and
		// lua_setmetatable fails.
		LuaDLL.lua_getglobal(L, "mtOctetsStream");
		// Giving the method table mtpOctets as its metatable lets a lookup that misses here fall
		// through to the Octets functions.
		LuaDLL.lua_getglobal(L, "mtpOctets");	
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "OctetsStream");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		// Stack is now [methods, meta, extra]. Each lua_pushvalue(L, -4) below copies the item
		// three slots under the top. Because the stack grows by one each time, the three pushes
		// copy methods, meta and extra in that order.
		LuaDLL.lua_newtable(L);		
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		// Calls the Lua global createcstable with those three tables, asking for no results, so
		// the stack returns to [methods, meta, extra].
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// The third table becomes the metatable of meta, which is then published as the global
		// OctetsStream, leaving only the method table, which the last pop removes.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "OctetsStream");
		LuaDLL.lua_pop(L, 1);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_ulong(IntPtr L)
	{
		// The userdata address from slot 1 is taken before the stream is resolved; it is the key
		// under which the stream is recorded below.
		IntPtr ptr_ = LuaDLL.lua_touserdata(L,1);
		GNET.Common.OctetsStream o = (GNET.Common.OctetsStream)Funcs.GetObj(L,1);
		byte[] ptr;
	     // The 64-bit value arrives as a byte string, not a Lua number, since a double holds
	     // integers exactly only up to 2^53. LuaUInt64.BytesToUInt64 turns the bytes back into the
	     // value.
	     ptr = LuaDLL.lua_tolstring(L, 2);
		o.marshal_ulong(LuaUInt64.BytesToUInt64(ptr));
		// Records the stream under its userdata address so unmarshal_ulong can find it by that
		// same address later.
		objs[ptr_.ToInt64()] = o;
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int marshal_long(IntPtr L)
	{
	    // Signed and unsigned values share one path: the byte string carries the same 64 bits
	    // either way.
	    return marshal_ulong(L);
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_ulong(IntPtr L)
	{
		// The stream is found only through objs by userdata address, not through Funcs.GetObj as
		// in the other readers.
		IntPtr ptr_ = LuaDLL.lua_touserdata(L,1);
		GNET.Common.OctetsStream o = null;
		System.Object oreturn = null;
		
		if (objs.TryGetValue(ptr_.ToInt64(), out oreturn))
		{
			o = (GNET.Common.OctetsStream)oreturn;
		}
		else
		{
			
			// No entry exists for this userdata, for example when marshal_ulong has never run on
			// it, so a Lua error is raised instead of reading.
			LuaStatic.traceback(L, "Lua traceback:");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The value read goes back to Lua as a byte string of ret.Length bytes, the same form
		// marshal_ulong accepts.
		byte[]  ret =  LuaUInt64.UInt64ToBytes(o.unmarshal_ulong());

		LuaDLL.lua_pushlstring(L,ret,ret.Length);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static  int unmarshal_long(IntPtr L)
	{
	    // Returns the same bytes as unmarshal_ulong; this function does no signed
	    // reinterpretation.
	    return unmarshal_ulong(L);
	}



    }
}
