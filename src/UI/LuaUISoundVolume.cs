/*
 * Gives Lua a UISoundVolume binding with no properties: only get_isnil and unbind, which Register
 * places in the method table. SetMtLink then chains that table to mtpMonoBehaviour and builds the
 * global UISoundVolume, so it relies on mtUISoundVolume from Register and on mtpMonoBehaviour
 * already being a global.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface {
    public class LuaUISoundVolume {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks the userdata address up in the shared objs map; true means no entry or a null
            // entry, and false means a non-null value is stored.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UISoundVolume cs_entity = null;
            object obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj)) {
                cs_entity = (UISoundVolume)obj;
                LuaDLL.lua_pushboolean(L, cs_entity == null ? true: false);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy becomes mtUISoundVolume while the original stays as mtpUISoundVolume's
            // __index; the pop then leaves the stack as on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUISoundVolume");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUISoundVolume");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUISoundVolume");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UISoundVolume");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With the stack at [method table, name table, empty table, createcstable], each
            // pushvalue(-4) copies the next deeper table, so createcstable gets all three.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UISoundVolume");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
