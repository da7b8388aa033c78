/*
 * Exposes a UnityEngine.BoxCollider's center and size to Lua, plus an isnil check, as C callbacks
 * that read the component from stack index 1. BoxCollider is a reference type, so the setters
 * change the component directly and store nothing back into objs. Register publishes the method
 * table as mtBoxCollider and mtpBoxCollider. SetMtLink, run afterwards, chains that table to
 * mtpCollider and publishes the global BoxCollider.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaBoxCollider
    {
        /// <summary>
        /// Same dictionary as LuaStatic.objs; in this class only get_isnil reads it directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_center(System.IntPtr L)
        {
            UnityEngine.BoxCollider arg0 = Funcs.GetObj(L, 1) as UnityEngine.BoxCollider;
            // The as-cast yields null for a missing entry or an object of another type, and the
            // call then becomes a Lua error with a traceback carrying "nullobj call".
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaStatic.WriteVector3ToLua(L, arg0.center);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_center(System.IntPtr L)
        {
            UnityEngine.BoxCollider arg0 = Funcs.GetObj(L, 1) as UnityEngine.BoxCollider;
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            UnityEngine.Vector3 v;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // Writes straight into the component; center is in the collider's local space.
            arg0.center = v;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_size(System.IntPtr L)
        {
            UnityEngine.BoxCollider arg0 = Funcs.GetObj(L, 1) as UnityEngine.BoxCollider;
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaStatic.WriteVector3ToLua(L, arg0.size);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_size(System.IntPtr L)
        {
            UnityEngine.BoxCollider arg0 = Funcs.GetObj(L, 1) as UnityEngine.BoxCollider;
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            UnityEngine.Vector3 v;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // Size is likewise in local space and is applied to the live component at once.
            arg0.size = v;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.BoxCollider arg0 = null;
            object o = null;
            // An address with no entry in objs means nothing is bound there, which is reported as
            // true.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                arg0 = (UnityEngine.BoxCollider)o;
                // UnityEngine.Object overloads ==, so a destroyed collider still held here also
                // reports true. An entry of another type makes the direct cast above throw.
                LuaDLL.lua_pushboolean(L, (arg0 == null));
            }
            else LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_center));
            LuaDLL.lua_setfield(L, -2, "get_center");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_center));
            LuaDLL.lua_setfield(L, -2, "set_center");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_size));
            LuaDLL.lua_setfield(L, -2, "get_size");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_size));
            LuaDLL.lua_setfield(L, -2, "set_size");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBoxCollider");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBoxCollider");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtBoxCollider");
            // Chaining to mtpCollider makes members published for Collider reachable from
            // mtBoxCollider; that global must already exist when this runs.
            LuaDLL.lua_getglobal(L, "mtpCollider");
            LuaDLL.lua_setmetatable(L, -2);
            // Only name and __gc are set on this table; unlike the Bounds table it gets no __eq
            // entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "BoxCollider");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable receives mtBoxCollider, the new table and its fresh metatable,
            // following the same stack steps as the Bounds wrapper.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "BoxCollider");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
