/*
 * Exposes RealTime.time and RealTime.deltaTime to Lua as read-only numbers. Register builds the
 * function table mtRealTime and mtpRealTime, whose __index is mtRealTime. SetMtLink must run after
 * it, because it reads mtRealTime to build the global RealTime.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaRealTime
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_time(IntPtr L)
		{
			// Arguments are ignored, so the same value comes back whether or not a self is passed.
			LuaDLL.lua_pushnumber(L, RealTime.time);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_deltaTime(IntPtr L)
		{
			LuaDLL.lua_pushnumber(L, RealTime.deltaTime);
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_time);
			LuaDLL.lua_setfield(L, -2, "get_time");
			LuaDLL.lua_pushstdcallcfunction(L, get_deltaTime);
			LuaDLL.lua_setfield(L, -2, "get_deltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtRealTime");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpRealTime");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			// No parent is linked here, so mtRealTime gets no metatable and lookups do not fall
			// through to another type's table.
			LuaDLL.lua_getglobal(L, "mtRealTime");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "RealTime");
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
			LuaDLL.lua_setglobal(L, "RealTime");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
