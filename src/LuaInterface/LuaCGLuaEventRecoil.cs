/*
 * Wraps CGLuaEventRecoil for Lua. Recoil reads a GameObject, a Vector3 and a number from the Lua
 * stack and forwards them unchanged to the object. Register creates the method table (Recoil,
 * get_isnil, unbind) and its proxy globals. SetMtLink, which needs Register of this type and of
 * CGLuaEvent to have run, chains lookups to mtpCGLuaEvent and installs the global class table
 * through createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEventRecoil
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEventRecoil()
		{
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Recoil(IntPtr L)
		{
			// Without a CGLuaEventRecoil at slot 1 a traced Lua error is raised and no arguments
			// are read.
			CGLuaEventRecoil obj = Funcs.GetObj(L, 1) as CGLuaEventRecoil;
			if(obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			GameObject arg0 = null;
			// Slot 2 may be nil, which passes null. Otherwise it must resolve to a GameObject, or
			// the cast throws.
			if(!LuaDLL.lua_isnil(L, 2)) arg0 = (GameObject)Funcs.GetObj(L, 2); else arg0 = null;
			Vector3 arg1 = default(Vector3);
			// Slot 3 is decoded as a Vector3 by LuaStatic.ReadVector3FromLua.
			arg1 = LuaStatic.ReadVector3FromLua(L, 3);
			Single arg2 = 0;
			// Slot 4 is read with lua_tonumber, so a non-numeric value arrives as 0, and the
			// double is narrowed to float.
			arg2 = (float)LuaDLL.lua_tonumber(L, 4);
			obj.Recoil(arg0, arg1, arg2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventRecoil obj = null;
			object temp = null;
			// The handle's address is the key. A missing key or a null entry both make get_isnil
			// return true.
			if(LuaCGLuaEventRecoil.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEventRecoil)temp;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, Recoil);
			LuaDLL.lua_setfield(L, -2, "Recoil");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The method table is duplicated so it survives the setglobal and can serve as __index
			// for the proxy.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEventRecoil");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEventRecoil");
			
			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventRecoil");
			// Links CGLuaEventRecoil method lookups to mtpCGLuaEvent, the proxy registered by the
			// CGLuaEvent wrapper.
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventRecoil");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// The stack is method table, metatable, class table, then createcstable. Repeated
			// pushvalue(-4) copies those three tables in order as its arguments. Afterwards the
			// metatable is attached to the class table, the class table becomes the global, and
			// the pop clears the method table.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventRecoil");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
