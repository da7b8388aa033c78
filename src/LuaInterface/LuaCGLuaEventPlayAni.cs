namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using LuaInterface;

    public class LuaCGLuaEventPlayAni
    {
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		public LuaCGLuaEventPlayAni()
		{
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int SetEndTime(IntPtr L)
		{
			// Slot 1 must resolve through Funcs.GetObj to a CGLuaEventPlayAni. Otherwise a traced
			// Lua error is raised and the object is never called.
			CGLuaEventPlayAni obj = Funcs.GetObj(L, 1) as CGLuaEventPlayAni;
			if(obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");

				LuaDLL.lua_error(L);
				return 1;
			}
			Single arg0 = 0;
			// lua_tonumber yields 0 for values that are neither numbers nor numeric strings. The
			// double is narrowed to float, so 2.5 stays 2.5f while 0.1 becomes the nearest float.
			arg0 = (float)LuaDLL.lua_tonumber(L, 2);
			obj.SetEndTime(arg0);
			// A return of 0 tells Lua the call produced no results.
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr oh = LuaDLL.lua_touserdata(L, 1);
			CGLuaEventPlayAni obj = null;
			object temp = null;
			// The lookup does not use Funcs.GetObj, so get_isnil can answer without raising on a
			// stale or unknown handle.
			if(LuaCGLuaEventPlayAni.objs.TryGetValue(oh.ToInt64(), out temp))
			{
				obj = (CGLuaEventPlayAni)temp;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

        public static void Register(IntPtr L)
        {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, SetEndTime);
			LuaDLL.lua_setfield(L, -2, "SetEndTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The method table is kept on the stack after setglobal so the proxy's __index can
			// reference it.
			LuaDLL.lua_pushvalue (L, -1);
			LuaDLL.lua_setglobal (L, "mtCGLuaEventPlayAni");

			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpCGLuaEventPlayAni");

			LuaDLL.lua_pop (L, 1);
        }
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtCGLuaEventPlayAni");
			// CGLuaEventPlayAni method lookups fall back to mtpCGLuaEvent, whose __index is the
			// CGLuaEvent method table.
			LuaDLL.lua_getglobal(L, "mtpCGLuaEvent");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "CGLuaEventPlayAni");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// createcstable receives the method table, the metatable and the class table, in that
			// order, through the three pushvalue(-4) calls.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "CGLuaEventPlayAni");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
