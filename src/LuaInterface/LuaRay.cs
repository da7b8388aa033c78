/*
 * Gives Lua read access to a Ray's origin and direction and to GetPoint. Register builds mtRay and
 * mtpRay, whose __index is mtRay. SetMtLink, which needs those globals, makes mtpValueType the
 * metatable of mtRay and publishes the global Ray.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaRay
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_origin(IntPtr L)
		{
			// Stack slot 1 is the Lua-side object; the cast unboxes a copy of the Ray.
			Ray obj = (Ray)Funcs.GetObj(L, 1);
			LuaStatic.WriteVector3ToLua(L, obj.origin);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_direction(IntPtr L)
		{
			Ray obj = (Ray)Funcs.GetObj(L, 1);
			LuaStatic.WriteVector3ToLua(L, obj.direction);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetPoint(IntPtr L)
		{
			Ray obj = (Ray)Funcs.GetObj(L, 1);
			// A non-numeric argument reads as 0, giving the origin; origin (0,0,0), direction
			// (0,0,1) and distance 5 give (0,0,5).
			float distance = (float)LuaDLL.lua_tonumber(L, 2);
			LuaStatic.WriteVector3ToLua(L, obj.GetPoint(distance));
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_origin);
			LuaDLL.lua_setfield(L, -2, "get_origin");
			LuaDLL.lua_pushstdcallcfunction(L, get_direction);
			LuaDLL.lua_setfield(L, -2, "get_direction");
			LuaDLL.lua_pushstdcallcfunction(L, GetPoint);
			LuaDLL.lua_setfield(L, -2, "GetPoint");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtRay");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpRay");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtRay");
			LuaDLL.lua_getglobal(L, "mtpValueType");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Ray");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Slot -4 is first mtRay, then the name/__gc table, then the new table, so
			// createcstable receives those three. Afterwards the new table becomes the metatable
			// of the name/__gc table, which is stored as the global.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Ray");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
