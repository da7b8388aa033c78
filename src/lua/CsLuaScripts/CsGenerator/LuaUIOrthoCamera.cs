/*
 * Binds UIOrthoCamera to Lua with only an isnil check and the shared unbind callback, and no field
 * accessors. Register builds the method table as global mtUIOrthoCamera plus a proxy
 * mtpUIOrthoCamera whose __index is that table. SetMtLink, run after it, chains the table under
 * mtpMonoBehaviour and creates the global UIOrthoCamera table through createcstable, with the same
 * stack steps as LuaUIModel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIOrthoCamera
    {
        public LuaUIOrthoCamera()
        {
        }

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr o = LuaDLL.lua_touserdata(L, 1);
            UIOrthoCamera obj = null; object _o;
            // The key is the userdata address at argument 1. A missing entry and a null stored
            // value both push true.
            if (objs.TryGetValue(o.ToInt64(), out _o))
            {
                obj  = (UIOrthoCamera)_o; LuaDLL.lua_pushboolean(L, obj == null);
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
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIOrthoCamera");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIOrthoCamera");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIOrthoCamera");
            // mtpMonoBehaviour must already be set by an earlier Register. It becomes the
            // metatable of mtUIOrthoCamera, so names missing here are looked up through it.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIOrthoCamera");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_setglobal(L, "UIOrthoCamera");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
