/*
 * Exposes TALBELOR.WEventMove's two Transform fields, mTarget and mDriver, to Lua as getter and
 * setter pairs. Getters hand the Transform to LuaStatic.addGameObject2Lua. Setters accept nil to
 * clear a field, or a Lua object resolved through Funcs.GetObj. Register and SetMtLink build the
 * mtWEventMove method table, its mtpWEventMove proxy and the WEventMove global. SetMtLink chains
 * to mtpWEvent, so WEvent's functions such as Finish are reachable from a WEventMove object, and
 * WEvent's Register must have run first.
 */
using System;
using LuaInterface;
namespace LuaInterface
{
    public class LuaWEventMove
    {
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mTarget(System.IntPtr L)
        {
            // Argument 1 must resolve to a live WEventMove; anything else raises a Lua error
            // before the field is touched.
            TALBELOR.WEventMove obj = Funcs.GetObj(L, 1) as TALBELOR.WEventMove;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A destroyed Transform also compares equal to null here, so Lua gets the same result
            // as for an unset field.
            if ((UnityEngine.Object)obj.mTarget == (UnityEngine.Object)null)
            {
                // addGameObject2Lua is called with a null object and an empty type name, and this
                // still counts as the one returned value.
                LuaStatic.addGameObject2Lua(L, (UnityEngine.Object)null, System.String.Empty);
            }
            else
            {
                // The fixed type name Transform is passed along with the object, not the runtime
                // type of mTarget.
                LuaStatic.addGameObject2Lua(L, obj.mTarget, "Transform");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mTarget(System.IntPtr L)
        {
            TALBELOR.WEventMove obj = Funcs.GetObj(L, 1) as TALBELOR.WEventMove;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil, as in set_mTarget(obj, nil), takes the else branch and sets mTarget to
            // null instead of resolving argument 2.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // This is a direct cast, unlike the as cast on argument 1. A resolved object of
                // another type throws InvalidCastException, while a null result is stored as null.
                obj.mTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.mTarget = null;
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mDriver(System.IntPtr L)
        {
            TALBELOR.WEventMove obj = Funcs.GetObj(L, 1) as TALBELOR.WEventMove;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if ((UnityEngine.Object)obj.mDriver == (UnityEngine.Object)null)
            {
                LuaStatic.addGameObject2Lua(L, (UnityEngine.Object)null, System.String.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.mDriver, "Transform");
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mDriver(System.IntPtr L)
        {
            TALBELOR.WEventMove obj = Funcs.GetObj(L, 1) as TALBELOR.WEventMove;
            if ((UnityEngine.Object)obj == (UnityEngine.Object)null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Same rule as in set_mTarget: an object that is not a Transform makes the cast
                // throw.
                obj.mDriver = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.mDriver = null;
            }
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L)
        {
            // The key is the userdata's address in the shared objs dictionary; an unknown address
            // reports true.
            System.IntPtr luaptr = LuaDLL.lua_touserdata(L, 1);
            TALBELOR.WEventMove obj = null;
            object o = null;
            if (objs.TryGetValue(luaptr.ToInt64(), out o))
            {
                obj = (TALBELOR.WEventMove)o;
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
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEventMove.get_mTarget));
            LuaDLL.lua_setfield(L, -2, "get_mTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEventMove.set_mTarget));
            LuaDLL.lua_setfield(L, -2, "set_mTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEventMove.get_mDriver));
            LuaDLL.lua_setfield(L, -2, "get_mDriver");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEventMove.set_mDriver));
            LuaDLL.lua_setfield(L, -2, "set_mDriver");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaWEventMove.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtWEventMove");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpWEventMove");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtWEventMove");
            // The parent here is WEvent's proxy rather than MonoBehaviour's. Lookups therefore go
            // to WEventMove, then WEvent, then wherever mtWEvent's own metatable leads.
            LuaDLL.lua_getglobal(L, "mtpWEvent");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "WEventMove");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is the method table, the name/__gc table, the fresh table and
            // createcstable. Each pushvalue(-4) reaches back past the copies already pushed, so
            // the three calls copy the first three entries in order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "WEventMove");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
