/*
 * Lets Lua call Finish on a TALBELOR.WEvent component and test whether one has been destroyed.
 * Register publishes these functions as mtWEvent and wraps them in the proxy mtpWEvent. SetMtLink
 * chains mtWEvent to the MonoBehaviour proxy and creates the WEvent global. Because WEventMove's
 * SetMtLink uses mtpWEvent as its parent, this Register has to run before it.
 */
using System;
using LuaInterface;
namespace LuaInterface
{
    public class LuaWEvent
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Finish(System.IntPtr L)
        {
            // A null or destroyed component reaches the error branch, so Finish is never invoked
            // on a dead object.
            TALBELOR.WEvent obj = Funcs.GetObj(L, 1) as TALBELOR.WEvent;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Finish();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            System.IntPtr luaptr = LuaDLL.lua_touserdata(L, 1);
            TALBELOR.WEvent obj = null;
            object o = null;
            // A found entry may refer to a component Unity has destroyed, so the result comes from
            // the overloaded null comparison rather than from the lookup alone.
            if (objs.TryGetValue(luaptr.ToInt64(), out o))
            {
                obj = (TALBELOR.WEvent)o;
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
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEvent.Finish));
            LuaDLL.lua_setfield(L, -2, "Finish");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEvent.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // lua_setglobal pops its value, so the table is copied first to keep it on the stack
            // for the proxy.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtWEvent");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpWEvent");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtWEvent");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // mtWEvent's metatable becomes mtpMonoBehaviour, which puts MonoBehaviour after WEvent
            // in the lookup chain.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "WEvent");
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
            // Stores the name/__gc table, which now carries createcstable's fresh table as its
            // metatable, as the WEvent global.
            LuaDLL.lua_setglobal(L, "WEvent");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
