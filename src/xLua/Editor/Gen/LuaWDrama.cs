/*
 * Gives Lua access to a TALBELOR.WDrama component: its identity string can be read and written,
 * and ReleaseResource can be called. Calls on a missing or destroyed component raise a Lua error
 * with a traceback, while get_isnil reports that state without raising. Register and then
 * SetMtLink build the method table, its proxy mtpWDrama and the WDrama global, whose lookups fall
 * back to MonoBehaviour's table.
 */
using System;
using LuaInterface;
namespace LuaInterface
{
    public class LuaWDrama
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_identity(System.IntPtr L)
        {
            // Argument 1 is the Lua-side object. Funcs.GetObj resolves it, and the as cast turns
            // any other type into null.
            TALBELOR.WDrama obj = Funcs.GetObj(L, 1) as TALBELOR.WDrama;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes the string as it is; returning 1 tells Lua that one result is on the stack.
            LuaDLL.lua_pushstring(L, obj.identity);
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_identity(System.IntPtr L)
        {
            TALBELOR.WDrama obj = Funcs.GetObj(L, 1) as TALBELOR.WDrama;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua calls this as set_identity(obj, value); the value is argument 2 because argument
            // 1 is the object.
            obj.identity = LuaDLL.lua_tostring(L, 2);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ReleaseResource(System.IntPtr L)
        {
            TALBELOR.WDrama obj = Funcs.GetObj(L, 1) as TALBELOR.WDrama;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // ReleaseResource runs on the live component. Nothing is pushed back, so Lua gets no
            // result.
            obj.ReleaseResource();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr luaptr = LuaDLL.lua_touserdata(L, 1);
            TALBELOR.WDrama obj = null;
            object o = null;
            // Only the shared dictionary is consulted, so an object that was never added there, or
            // has already been removed, reads as nil even if the component still exists.
            if (objs.TryGetValue(luaptr.ToInt64(), out o))
            {
                obj = (TALBELOR.WDrama)o;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWDrama.get_identity));
            LuaDLL.lua_setfield(L, -2, "get_identity");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWDrama.set_identity));
            LuaDLL.lua_setfield(L, -2, "set_identity");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWDrama.ReleaseResource));
            LuaDLL.lua_setfield(L, -2, "ReleaseResource");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWDrama.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is backed by LuaStatic.removeGameObjectFrameCache rather than by a WDrama
            // method.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtWDrama");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            // This builds mtpWDrama = { __index = mtWDrama }, the form that a derived class's
            // SetMtLink attaches as its parent metatable.
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpWDrama");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtWDrama");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "WDrama");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable is a Lua-side function, called here with the method table, the
            // name/__gc table and a fresh table; no result from it is kept.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "WDrama");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
