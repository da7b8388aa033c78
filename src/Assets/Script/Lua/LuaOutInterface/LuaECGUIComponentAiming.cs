/*
 * Exposes an aiming GUI component to Lua. It offers four float members, fV, distmax, anglemax and
 * k, each with a getter and a setter, plus a call-through to CalcParameter. Each function reads
 * the component from argument 1 via Funcs.GetObj and raises a Lua error when it does not resolve
 * to this type. Floats widen to double on the way out and narrow back to float on the way in.
 * Register must precede SetMtLink, which links the method table under the MonoBehaviour one.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECGUIComponentAiming
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, consulted only by get_isnil.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalcParameter(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Arguments past the component are ignored, and nothing is returned to Lua.
            obj.CalcParameter();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_anglemax(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                // Widening float to double is exact, so Lua sees the stored value unchanged.
                LuaDLL.lua_pushnumber(L, (double) obj.anglemax);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_distmax(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                LuaDLL.lua_pushnumber(L, (double) obj.distmax);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fV(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                LuaDLL.lua_pushnumber(L, (double) obj.fV);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr key = LuaDLL.lua_touserdata(L, 1);
            ECGUIComponentAiming component = null;
            object obj = null;
            if (objs.TryGetValue(key.ToInt64(), out obj))
            {
                component = (ECGUIComponentAiming) obj;
                // True when the stored entry is null or when the handle's address is not in objs;
                // an entry of another type makes the hard cast throw.
                LuaDLL.lua_pushboolean(L, component == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_k(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
            }
            else
            {
                // Same widening as the other getters.
                LuaDLL.lua_pushnumber(L, (double) obj.k);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_anglemax(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Per the Lua API, lua_tonumber gives 0 for a value that is neither a number nor a
            // numeric string, so such an argument stores 0. The narrowing to float rounds: 0.1 is
            // stored as the nearest float, about 0.100000001.
            obj.anglemax = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_distmax(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same conversion and rounding as set_anglemax.
            obj.distmax = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fV(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same conversion and rounding as set_anglemax.
            obj.fV = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_k(IntPtr L)
        {
            ECGUIComponentAiming obj = Funcs.GetObj(L, 1) as ECGUIComponentAiming;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same conversion and rounding as set_anglemax.
            obj.k = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // Fields pair get_X and set_X for each of the four members, then CalcParameter,
            // get_isnil, and unbind mapped to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.get_fV));
            LuaDLL.lua_setfield(L, -2, "get_fV");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.set_fV));
            LuaDLL.lua_setfield(L, -2, "set_fV");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.get_distmax));
            LuaDLL.lua_setfield(L, -2, "get_distmax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.set_distmax));
            LuaDLL.lua_setfield(L, -2, "set_distmax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.get_anglemax));
            LuaDLL.lua_setfield(L, -2, "get_anglemax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.set_anglemax));
            LuaDLL.lua_setfield(L, -2, "set_anglemax");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.get_k));
            LuaDLL.lua_setfield(L, -2, "get_k");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.set_k));
            LuaDLL.lua_setfield(L, -2, "set_k");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.CalcParameter));
            LuaDLL.lua_setfield(L, -2, "CalcParameter");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECGUIComponentAiming.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate goes to the global, so the method table remains for the __index
            // wrapper.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECGUIComponentAiming");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // The wrapper becomes mtpECGUIComponentAiming, and the pop leaves the stack balanced.
            LuaDLL.lua_setglobal(L, "mtpECGUIComponentAiming");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECGUIComponentAiming");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Lookups missing from this table fall through to the MonoBehaviour table, which must
            // already be registered.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECGUIComponentAiming");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // createcstable gets the method table, the name/__gc table and a fresh table, in that
            // order, with results discarded.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            // The fresh table is now the metatable of the name/__gc table, which is stored under
            // the component's name. The pop removes the method table.
            LuaDLL.lua_setglobal(L, "ECGUIComponentAiming");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
