/*
 * Exposes three UIParticle members to Lua as C functions that take the target object as argument
 * 1. Getters push one value and return 1; setters read argument 2, write the member and return 0.
 * A target that does not resolve to a UIParticle raises a Lua error. Register collects the
 * functions into a method table, published as global mtUIParticle and as the __index of
 * mtpUIParticle. SetMtLink must run after Register to chain that table to mtpUIWidget and publish
 * the UIParticle global.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LuaInterface
{
    public class LuaUIParticle
    {
        public LuaUIParticle()
        {
        }
        /// <summary>
        /// Refers to the same dictionary as LuaStatic.objs; get_isnil looks entries up by the
        /// address of the userdata at argument 1, converted to a long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;


        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_modelGameObject(IntPtr L)
        {
            // The as cast gives null both for a missing object and for one of another type, and
            // both cases take the error path.
            UIParticle o = Funcs.GetObj(L, 1) as UIParticle;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (o.modelGameObject == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.modelGameObject, "GameObject");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_modelGameObject(IntPtr L)
        {
            UIParticle o = Funcs.GetObj(L, 1) as UIParticle;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Nil clears the field; any other value is cast directly, so an object of another type
            // throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.modelGameObject = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                o.modelGameObject = null;
            }
            return 0;
        }

        /// <summary>
        /// Only a getter is registered for this member, so Lua can read it but has no setter to
        /// call.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsLayerChanglable(IntPtr L)
        {
            UIParticle o = Funcs.GetObj(L, 1) as UIParticle;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L, o.IsLayerChanglable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mModel(IntPtr L)
        {
            UIParticle o = Funcs.GetObj(L, 1) as UIParticle;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (o.mModel == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.mModel, "Transform");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mModel(IntPtr L)
        {
            UIParticle o = Funcs.GetObj(L, 1) as UIParticle;
            if (o == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.mModel = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                o.mModel = null;
            }
            return 0;
        }





        /// <summary>
        /// Pushes true when the address has no entry in objs or its entry is null, and false only
        /// when an entry exists and compares non-null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr union = LuaDLL.lua_touserdata(L, 1);
            UIParticle r = null;
            object o = null;
            if (objs.TryGetValue(union.ToInt64(), out o))
            {
                r = (UIParticle)o;
                LuaDLL.lua_pushboolean(L, r == null);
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

            LuaDLL.lua_pushstdcallcfunction(L, get_modelGameObject);
            LuaDLL.lua_setfield(L, -2, "get_modelGameObject");
            LuaDLL.lua_pushstdcallcfunction(L, set_modelGameObject);
            LuaDLL.lua_setfield(L, -2, "set_modelGameObject");

            LuaDLL.lua_pushstdcallcfunction(L, get_IsLayerChanglable);
            LuaDLL.lua_setfield(L, -2, "get_IsLayerChanglable");

            LuaDLL.lua_pushstdcallcfunction(L, get_mModel);
            LuaDLL.lua_setfield(L, -2, "get_mModel");
            LuaDLL.lua_pushstdcallcfunction(L, set_mModel);
            LuaDLL.lua_setfield(L, -2, "set_mModel");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The copy is consumed by setglobal so the method table stays on the stack to become
            // __index of mtpUIParticle; the final pop restores the entry stack height.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIParticle");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIParticle");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs mtUIParticle from Register and mtpUIWidget already set; a nil parent would leave
        /// mtUIParticle without a metatable, so inherited lookups would find nothing.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIParticle");
            LuaDLL.lua_getglobal(L, "mtpUIWidget");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIParticle");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Each pushvalue(-4) reaches one slot deeper as the stack grows, so createcstable
            // receives mtUIParticle, the name/__gc table and the empty table, in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);

            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Once pcall has popped the function and its arguments, the empty table becomes the
            // metatable of the name/__gc table, which is published as UIParticle; the pop drops
            // mtUIParticle.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIParticle");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
