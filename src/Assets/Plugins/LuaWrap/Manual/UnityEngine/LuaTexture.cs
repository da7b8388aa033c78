/*
 * Exposes UnityEngine Texture properties and one static Texture method to Lua as native callbacks
 * that read arguments from the Lua stack and push results back onto it. Each instance callback
 * resolves argument 1 to a Texture through Funcs.GetObj, raises a Lua error with a traceback if
 * that is null or destroyed, and then reads or writes one property. Register builds the method
 * table, publishes it as global mtTexture, and publishes a second table, mtpTexture, whose __index
 * is that method table. SetMtLink reads mtTexture, so it needs Register to have run first.
 * SetMtLink then links mtTexture to mtpObject and builds the global Texture table through the Lua
 * function createcstable.
 */
using System;
using System.Collections.Generic;
using AOT;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaTexture
    {
        /// <summary>
        /// Shares LuaStatic.objs, which maps a userdata address, widened to long, to its managed
        /// object; get_isnil looks entries up here directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets an ahead-of-time compiled runtime hand this static method to native
        /// Lua as a C function; the int returned is the number of values pushed as results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_anisoLevel(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            // The cast to UnityEngine.Object makes the comparison use Unity's equality, so a
            // destroyed texture counts as null as well as a missing one.
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.anisoLevel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_anisoLevel(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Argument 1 is the texture and argument 2 the new value; 0 is returned because a
            // setter pushes nothing back to Lua.
            obj.anisoLevel = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_filterMode(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross into Lua as their underlying integer values, and set_filterMode casts
            // the integer back, so Lua code has to use the same numeric values.
            LuaDLL.lua_pushinteger(L, (int)obj.filterMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_filterMode(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.filterMode = (FilterMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_width(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.width);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_width(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.width = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_height(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.height);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_height(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.height = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mipMapBias(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // mipMapBias is a float but reaches Lua as a Lua number; set_mipMapBias narrows it
            // back to float on the way in.
            LuaDLL.lua_pushnumber(L, obj.mipMapBias);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mipMapBias(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.mipMapBias = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_wrapMode(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.wrapMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_wrapMode(IntPtr L)
        {
            Texture obj = Funcs.GetObj(L,1) as Texture;
            if ((UnityEngine.Object)obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.wrapMode = (TextureWrapMode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetGlobalAnisotropicFilteringLimits(IntPtr L)
        {
            // As a static call this has no self argument, so the two integer limits sit at stack
            // indices 1 and 2.
            int num = 0;
            num = LuaDLL.lua_tointeger(L, 1);
            int num2 = 0;
            num2 = LuaDLL.lua_tointeger(L, 2);
            Texture.SetGlobalAnisotropicFilteringLimits(num, num2);
            return 0;
        }
        
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other callbacks, this one looks up the raw userdata address in objs
            // instead of calling Funcs.GetObj, so it answers without raising an error. It pushes
            // true when no entry exists or when the entry is a destroyed Texture.
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            Texture objOut = null;
            object obj = null;
            if (objs.TryGetValue(p.ToInt64(), out obj))
            {
                objOut = (Texture)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)objOut == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Each function pushed next sits at -1 with the new table at -2, and lua_setfield pops
            // the function into that table under the given key.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_anisoLevel));
            LuaDLL.lua_setfield(L, -2, "get_anisoLevel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_anisoLevel));
            LuaDLL.lua_setfield(L, -2, "set_anisoLevel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_filterMode));
            LuaDLL.lua_setfield(L, -2, "get_filterMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_filterMode));
            LuaDLL.lua_setfield(L, -2, "set_filterMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_width));
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_width));
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_height));
            LuaDLL.lua_setfield(L, -2, "get_height");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_height));
            LuaDLL.lua_setfield(L, -2, "set_height");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mipMapBias));
            LuaDLL.lua_setfield(L, -2, "get_mipMapBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mipMapBias));
            LuaDLL.lua_setfield(L, -2, "set_mipMapBias");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_wrapMode));
            LuaDLL.lua_setfield(L, -2, "get_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_wrapMode));
            LuaDLL.lua_setfield(L, -2, "set_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetGlobalAnisotropicFilteringLimits));
            LuaDLL.lua_setfield(L, -2, "SetGlobalAnisotropicFilteringLimits");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The key unbind maps to the shared LuaStatic.removeGameObjectFrameCache handler
            // rather than to a Texture-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The copy is consumed by lua_setglobal, so the method table itself stays on the stack
            // for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTexture");

            // Pushing the method table again at -1 makes it the value of __index in the new table.
            // lua_setglobal then pops the new table as mtpTexture, and the final pop removes the
            // method table, leaving the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTexture");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // The stack holds [mtTexture, mtpObject]; lua_setmetatable pops mtpObject and makes it
            // the metatable of mtTexture, so keys missing from mtTexture are resolved through
            // mtpObject.
            LuaDLL.lua_getglobal(L, "mtTexture");
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);
            // This table carries the type name and the __gc handler; it ends up published as the
            // global Texture.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Texture");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Trace: the stack is [mtTexture, meta, new] and becomes [mtTexture, meta, new,
            // createcstable]. Each pushvalue at -4 copies the next value down, so the call
            // receives (mtTexture, meta, new). The pcall pops the function and its three arguments
            // and keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // This pops the table passed last to createcstable and makes it the metatable of the
            // name/__gc table. lua_setglobal then stores that table as Texture, and the pop
            // removes mtTexture.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Texture");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
