/*
 * Exposes Stop and Restart of a CGLuaDrama object to Lua, along with an isnil check, each reading
 * the object from stack index 1. Register publishes the method table as mtCGLuaDrama and
 * mtpCGLuaDrama. SetMtLink, run afterwards, chains that table to mtpWDrama so the members
 * published there are reachable. It then publishes the global CGLuaDrama.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaCGLuaDrama
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Stop(System.IntPtr L)
        {
            CGLuaDrama arg0 = Funcs.GetObj(L, 1) as CGLuaDrama;
            // A missing object, or one of another type, makes the as-cast yield null, and the call
            // becomes a Lua error with a traceback instead of reaching Stop.
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            arg0.Stop();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Restart(System.IntPtr L)
        {
            CGLuaDrama arg0 = Funcs.GetObj(L, 1) as CGLuaDrama;
            if (arg0 == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Returns 0 because nothing is pushed back to Lua.
            arg0.Restart();
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            CGLuaDrama arg0 = null;
            object o = null;
            // An address with no entry in objs reports true; otherwise the stored value is cast
            // directly, so an entry of another type throws.
            if (objs.TryGetValue(ptr.ToInt64(), out o))
            {
                arg0 = (CGLuaDrama)o;
                // Reports true when the stored reference compares equal to null under CGLuaDrama's
                // equality.
                LuaDLL.lua_pushboolean(L, (arg0 == null));
            }
            else LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Stop));
            LuaDLL.lua_setfield(L, -2, "Stop");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Restart));
            LuaDLL.lua_setfield(L, -2, "Restart");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtCGLuaDrama");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpCGLuaDrama");

            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtCGLuaDrama");
            // mtpWDrama must already be published, so the Register that creates it has to run
            // before this.
            LuaDLL.lua_getglobal(L, "mtpWDrama");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "CGLuaDrama");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Passes mtCGLuaDrama, the new table and its empty metatable to createcstable; the
            // metatable is then attached to the new table, which is published as CGLuaDrama.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "CGLuaDrama");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
