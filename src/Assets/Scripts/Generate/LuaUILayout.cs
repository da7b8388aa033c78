/*
 * Exposes a UILayout component to Lua through static callbacks that each take the target object
 * from stack slot 1. Register builds the method table, stores it as the global mtUILayout and
 * wraps it in a proxy, mtpUILayout, whose __index points at it. SetMtLink runs later, once
 * mtpUIWidgetContainer exists, to chain lookups into that parent and to publish the global
 * UILayout table. Both setup methods leave the Lua stack as they found it.
 */
using System;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUILayout
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, so lookups here see every
        /// entry registered there.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_repositionNow(IntPtr L)
        {
            UILayout arg0 = Funcs.GetObj(L, 1) as UILayout;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Uses Lua truthiness: only nil and false give false, so a 0 passed from Lua turns
			// repositionNow on.
			arg0.repositionNow = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reposition(IntPtr L)
        {
            UILayout arg0 = Funcs.GetObj(L, 1) as UILayout;
            if (arg0 == null) 
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.Reposition();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr arg0 = LuaDLL.lua_touserdata(L, 1);
            UILayout gameobject = null;
            object obj = null;
            // The key is the userdata's address; an address not in objs reports true, as does one
            // mapped to null.
            if (objs.TryGetValue(arg0.ToInt64(), out obj)) {
                gameobject = (UILayout)obj;
                LuaDLL.lua_pushboolean(L, gameobject == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
            LuaDLL.lua_setfield(L,-2, "set_repositionNow");
            LuaDLL.lua_pushstdcallcfunction(L, Reposition);
            LuaDLL.lua_setfield(L,-2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L,-2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2, "unbind");
            LuaDLL.lua_pushvalue(L,-1);
            LuaDLL.lua_setglobal(L, "mtUILayout");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L,-2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUILayout");
			LuaDLL.lua_pop(L, 1);
		}

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUILayout");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            // Sets the method table's metatable to the parent's proxy, so names missing here
            // resolve through the parent's methods.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UILayout");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L,-2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The three pushvalue(-4) calls pass createcstable the method table, the named table
			// and the fresh table, in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UILayout");
			LuaDLL.lua_pop(L, 1);
        }
    }
}
