/*
 * Exposes UnityEngine.Shader's static members to Lua as callbacks that read arguments from the Lua
 * stack and push results back. Register gathers the callbacks into a function table stored as
 * global mtShader. It also makes a second table, global mtpShader, whose __index points at that
 * function table. SetMtLink, run after this Register and after the Object binding's Register,
 * chains mtShader to mtpObject and publishes a global Shader table. The object map shared with the
 * other bindings backs the get_isnil check.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaShader
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, looked up by the address of a Lua userdata,
        /// so every binding resolves userdata through one shared map.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_globalMaximumLOD(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, Shader.globalMaximumLOD);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_globalMaximumLOD(IntPtr L)
        {
            // The property is static, so the new value is the first argument; unlike instance
            // setters, there is no object at index 1.
            Shader.globalMaximumLOD = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Find(IntPtr L)
        {
            string name = null;
            name = LuaDLL.lua_tostring(L, 1);
            Shader ret = Shader.Find(name);
            // The type name defaults to the found shader's runtime type, and a string second
            // argument overrides it. lua_isstring also accepts numbers, so Find(name, 5) passes
            // "5" as the type name.
            string typename = ret != null ? ret.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 2))
            {
                typename = LuaDLL.lua_tostring(L, 2);
            }

            if (ret == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret, typename);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int WarmupAllShaders(IntPtr L)
        {
            Shader.WarmupAllShaders();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr trueObjId = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Shader oin = null;
            object o = null;
            // The userdata address is the key, and an address that is not in the map counts as
            // nil. For a mapped Shader, Unity's overloaded == also reports a destroyed shader as
            // null.
            if (objs.TryGetValue(trueObjId.ToInt64(), out o))
            {
                oin = (UnityEngine.Shader) o;
                LuaDLL.lua_pushboolean(L, oin == null);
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
            LuaDLL.lua_pushstdcallcfunction(L, get_globalMaximumLOD);
            LuaDLL.lua_setfield(L, -2, "get_globalMaximumLOD");
            LuaDLL.lua_pushstdcallcfunction(L, set_globalMaximumLOD);
            LuaDLL.lua_setfield(L, -2, "set_globalMaximumLOD");
            LuaDLL.lua_pushstdcallcfunction(L, Find);
            LuaDLL.lua_setfield(L, -2, "Find");
            LuaDLL.lua_pushstdcallcfunction(L, WarmupAllShaders);
            LuaDLL.lua_setfield(L, -2, "WarmupAllShaders");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, SetGlobalFloat);
            LuaDLL.lua_setfield(L, -2, "SetGlobalFloat");
            // The function table is copied and stored as mtShader. A new table then gets __index
            // set to it and becomes mtpShader. The final pop removes the remaining function table,
            // so the stack ends at its entry height.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtShader");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpShader");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtShader");
            LuaDLL.lua_getglobal(L, "mtpObject");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Shader");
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
            LuaDLL.lua_setglobal(L, "Shader");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetGlobalFloat(IntPtr L)
        {
            string error;
            try
            {
                string name = LuaDLL.lua_tostring(L, 1);
                // Lua numbers are doubles and the cast narrows them, so 0.1 arrives as the nearest
                // float.
                float value = (float) LuaDLL.lua_tonumber(L, 2);
                Shader.SetGlobalFloat(name, value);
                return 0;
            }
            catch (Exception e)
            {
                error = e.ToString();
            }

            LuaStatic.traceback(L, error);
            LuaDLL.lua_error(L);
            return 1;
        }
    }
}
