/*
 * Lets Lua read and write fields of an ECComponentAlarmTorpedos and call four of its methods
 * (GetMaxAlarmLevel, AddForecastTorpedos, ClearForecastTorpedos, OnDestroy). Each accessor takes
 * the component as argument 1, resolves it through Funcs.GetObj, then reads a field, writes it, or
 * forwards the call. Register collects these functions into a method table stored in the global
 * mtECComponentAlarmTorpedos, plus a global mtpECComponentAlarmTorpedos whose __index points at
 * it. SetMtLink reads those globals and mtpMonoBehaviour, so it has to run after Register. It
 * chains the method table to mtpMonoBehaviour and publishes a global ECComponentAlarmTorpedos
 * table. get_isnil bypasses Funcs.GetObj and consults the shared objs map directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaECComponentAlarmTorpedos
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, so lookups here see entries added
        /// through LuaStatic, keyed by userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;


        /// <summary>
        /// Getter called with the component as argument 1. It always pushes exactly one value, the
        /// container tagged as GameObject or a null push with an empty type name, and returns 1 as
        /// the Lua result count.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_missileContainer(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;
            // A missing argument 1, or one of another type, makes the as-cast yield null.
            // traceback then reports the call and lua_error raises a Lua error, which in standard
            // Lua does not return, so control is not expected to reach the return below.
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The null case still pushes a value, so the caller receives one result in both
            // branches, matching the return of 1.
            if (ret.missileContainer == null)
            {
                LuaStatic.addGameObject2Lua(L, null,string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ret.missileContainer,"GameObject");
            }

            return 1;
        }

        /// <summary>
        /// Setter called as (component, value). It pushes nothing and returns 0 results.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_missileContainer(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A nil argument 2 clears the field. Any other value goes through an explicit cast, so
            // an object that is not a GameObject throws InvalidCastException instead of being
            // ignored.
            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.missileContainer = (GameObject)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.missileContainer = null;

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_host(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (ret.host == null)
            {
                LuaStatic.addGameObject2Lua(L, null,string.Empty);
            }
            else
            {
                // Tagged with the component class name ECComponentHostPlayer rather than a Unity
                // type name.
                LuaStatic.addGameObject2Lua(L, ret.host,"ECComponentHostPlayer");
            }

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_host(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same nil-or-cast rule as the other reference setters, with ECComponentHostPlayer as
            // the required type.
            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.host = (ECComponentHostPlayer)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.host = null;

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_alarmItem(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (ret.alarmItem == null)
            {
                LuaStatic.addGameObject2Lua(L, null,string.Empty);
            }
            else
            {
                // Tagged as Transform, matching the cast in set_alarmItem.
                LuaStatic.addGameObject2Lua(L, ret.alarmItem,"Transform");
            }

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_alarmItem(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.alarmItem = (Transform)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.alarmItem = null;

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_alarmSound(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (ret.alarmSound == null)
            {
                LuaStatic.addGameObject2Lua(L, null,string.Empty);
            }
            else
            {
                // alarmSound is tagged as Transform, the same type name as alarmItem, and
                // set_alarmSound casts its argument to Transform as well.
                LuaStatic.addGameObject2Lua(L, ret.alarmSound,"Transform");
            }

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_alarmSound(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.alarmSound = (Transform)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.alarmSound = null;

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_MAX_ALARM_COUNT(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // An int field cannot be null, so there is no empty branch and the value is pushed as
            // a Lua integer.
            LuaDLL.lua_pushinteger(L, ret.MAX_ALARM_COUNT);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_MAX_ALARM_COUNT(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // There is no nil check here. In standard Lua, lua_tointeger yields 0 for nil or
            // non-numeric input, so passing nil sets the count to 0.
            ret.MAX_ALARM_COUNT = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetMaxAlarmLevel(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Forwards to the component and pushes its int result, giving Lua one return value.
            int retVal = ret.GetMaxAlarmLevel();
            LuaDLL.lua_pushinteger(L, retVal);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int AddForecastTorpedos(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Transform target = null;

            // A nil argument 2 passes null through to AddForecastTorpedos. A non-nil value that is
            // not a Transform throws InvalidCastException at the cast.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                target = (Transform)Funcs.GetObj(L, 2);

            }

            else
            {
                target = null;

            }

            ret.AddForecastTorpedos(target);
            return 0;
        }

        /// <summary>
        /// Pure forwarder: only argument 1 is read and nothing is pushed. OnDestroy below follows
        /// the same shape.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ClearForecastTorpedos(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            ret.ClearForecastTorpedos();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int OnDestroy(IntPtr L)
        {
            ECComponentAlarmTorpedos ret = Funcs.GetObj(L, 1) as ECComponentAlarmTorpedos;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            ret.OnDestroy();
            return 0;
        }

        /// <summary>
        /// Checks liveness without Funcs.GetObj by looking up argument 1's userdata address in
        /// objs. An address that is not found pushes true; a found entry pushes whether the stored
        /// reference compares equal to null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // For a non-userdata argument, lua_touserdata returns NULL, so the lookup key becomes
            // 0.
            IntPtr obj = LuaDLL.lua_touserdata(L, 1);

            ECComponentAlarmTorpedos ret = null;

            object o = null;
            if (LuaECComponentAlarmTorpedos.objs.TryGetValue(obj.ToInt64(), out o))
            {
                // The cast throws InvalidCastException if the entry at this address holds some
                // other type.
                ret = (ECComponentAlarmTorpedos)o;
                LuaDLL.lua_pushboolean(L, ret == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Builds the method table T and leaves the Lua stack at the height it started with.
        /// SetMtLink reads the globals created here, so this runs first.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_missileContainer);
            LuaDLL.lua_setfield(L, -2, "get_missileContainer");
            LuaDLL.lua_pushstdcallcfunction(L, set_missileContainer);
            LuaDLL.lua_setfield(L, -2, "set_missileContainer");
            LuaDLL.lua_pushstdcallcfunction(L, get_host);
            LuaDLL.lua_setfield(L, -2, "get_host");
            LuaDLL.lua_pushstdcallcfunction(L, set_host);
            LuaDLL.lua_setfield(L, -2, "set_host");
            LuaDLL.lua_pushstdcallcfunction(L, get_alarmItem);
            LuaDLL.lua_setfield(L, -2, "get_alarmItem");
            LuaDLL.lua_pushstdcallcfunction(L, set_alarmItem);
            LuaDLL.lua_setfield(L, -2, "set_alarmItem");
            LuaDLL.lua_pushstdcallcfunction(L, get_alarmSound);
            LuaDLL.lua_setfield(L, -2, "get_alarmSound");
            LuaDLL.lua_pushstdcallcfunction(L, set_alarmSound);
            LuaDLL.lua_setfield(L, -2, "set_alarmSound");
            LuaDLL.lua_pushstdcallcfunction(L, get_MAX_ALARM_COUNT);
            LuaDLL.lua_setfield(L, -2, "get_MAX_ALARM_COUNT");
            LuaDLL.lua_pushstdcallcfunction(L, set_MAX_ALARM_COUNT);
            LuaDLL.lua_setfield(L, -2, "set_MAX_ALARM_COUNT");
            LuaDLL.lua_pushstdcallcfunction(L, GetMaxAlarmLevel);
            LuaDLL.lua_setfield(L, -2, "GetMaxAlarmLevel");
            LuaDLL.lua_pushstdcallcfunction(L, AddForecastTorpedos);
            LuaDLL.lua_setfield(L, -2, "AddForecastTorpedos");
            LuaDLL.lua_pushstdcallcfunction(L, ClearForecastTorpedos);
            LuaDLL.lua_setfield(L, -2, "ClearForecastTorpedos");
            LuaDLL.lua_pushstdcallcfunction(L, OnDestroy);
            LuaDLL.lua_setfield(L, -2, "OnDestroy");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache, not to a member of
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Stack goes [T] → [T, T]. setglobal pops one copy into mtECComponentAlarmTorpedos and
            // leaves [T].
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentAlarmTorpedos");
            // Stack goes [T, P] → [T, P, T], then P.__index = T leaves [T, P]. setglobal moves P
            // into mtpECComponentAlarmTorpedos and the pop drops T. Values whose metatable is P
            // then find these functions by name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentAlarmTorpedos");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {

            // Stack [T, M], where M is mtpMonoBehaviour. setmetatable pops M and makes it T's
            // metatable, so keys missing from T are resolved through M. If that global is nil, T's
            // metatable is simply set to nil.
            LuaDLL.lua_getglobal(L, "mtECComponentAlarmTorpedos");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Builds [T, N], where N gets name = "ECComponentAlarmTorpedos" and __gc =
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentAlarmTorpedos");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack is [T, N, C, f] with f = createcstable. Each pushvalue(-4) copies the slot
            // four below the top, and that slot advances by one per push, so the copies are T,
            // then N, then C. pcall then runs f(T, N, C) keeping no results, which leaves [T, N,
            // C].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // setmetatable pops C onto N as its metatable, and setglobal pops N into the global
            // ECComponentAlarmTorpedos. The final pop drops T, which balances the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentAlarmTorpedos");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
