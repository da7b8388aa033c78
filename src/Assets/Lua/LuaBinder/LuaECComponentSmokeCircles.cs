/*
 * Exposes four float fields of an ECComponentSmokeCircles to Lua as get_/set_ pairs, along with
 * its addCircle and ClearAll methods. Every callback except get_isnil fetches the component from
 * slot 1 through Funcs.GetObj and raises a Lua error with a traceback when it is missing or of
 * another type. Numbers come from Lua as doubles and are narrowed to float, and a missing or
 * non-numeric argument reads as 0. Register and then SetMtLink wire the callbacks into Lua's
 * globals, and SetMtLink expects mtpMonoBehaviour to exist already.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaECComponentSmokeCircles
    {
        /// <summary>
        /// Holds the LuaStatic.objs dictionary itself, keyed by a userdata address as a long;
        /// get_isnil reads it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Pushes ringWidth as a Lua number and returns 1 for one result.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_ringWidth(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.ringWidth);
            return 1;
        }

        /// <summary>
        /// set_ringWidth(obj, 0.25) stores 0.25f, while set_ringWidth(obj) or a non-number stores
        /// 0. Returns 0 since nothing is pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_ringWidth(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ringWidth = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// ringY, segmentDeg and circleR below use the same getter/setter pattern as ringWidth.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_ringY(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.ringY);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_ringY(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ringY = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_segmentDeg(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.segmentDeg);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_segmentDeg(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.segmentDeg = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_circleR(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.circleR);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_circleR(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.circleR = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        #region Methods

        /// <summary>
        /// Reads three numbers from slots 2, 3 and 4 in that order. addCircle(obj, 0.5, 0.1, 3)
        /// calls obj.addCircle(0.5f, 0.1f, 3f), and any of them left out becomes 0f. The third
        /// value is passed as a plain argument and does not go through the circleR setter.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int addCircle(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            float density = 0;
            density = (float)LuaDLL.lua_tonumber(L, 2);

            float variance = 0;
            variance = (float)LuaDLL.lua_tonumber(L, 3);

            float _circleR = 0;
            _circleR = (float)LuaDLL.lua_tonumber(L, 4);



            obj.addCircle((float)density, (float)variance, (float)_circleR);
            return 0;
        }

        /// <summary>
        /// Forwards to ClearAll with no arguments and pushes nothing.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ClearAll(IntPtr L)
        {
            ECComponentSmokeCircles obj = Funcs.GetObj(L, 1) as ECComponentSmokeCircles;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ClearAll();
            return 0;
        }

        #endregion

        #region Create

        /// <summary>
        /// Pushes true when the address of slot 1's userdata is missing from objs or maps to null.
        /// A non-userdata value gives a NULL address, so key 0 is looked up.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            ECComponentSmokeCircles obj = null;
            object ostr = null;
            if (objs.TryGetValue(p.ToInt64(), out ostr))
            {
                obj = (ECComponentSmokeCircles)ostr;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Adds each callback to a new table under its Lua name, then publishes the table as
        /// mtECComponentSmokeCircles. A second table whose __index is that table is published as
        /// mtpECComponentSmokeCircles, and the final pop leaves the stack as it was.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_ringWidth);
            LuaDLL.lua_setfield(L, -2, "get_ringWidth");
            LuaDLL.lua_pushstdcallcfunction(L, set_ringWidth);
            LuaDLL.lua_setfield(L, -2, "set_ringWidth");
            LuaDLL.lua_pushstdcallcfunction(L, get_ringY);
            LuaDLL.lua_setfield(L, -2, "get_ringY");
            LuaDLL.lua_pushstdcallcfunction(L, set_ringY);
            LuaDLL.lua_setfield(L, -2, "set_ringY");
            LuaDLL.lua_pushstdcallcfunction(L, get_segmentDeg);
            LuaDLL.lua_setfield(L, -2, "get_segmentDeg");
            LuaDLL.lua_pushstdcallcfunction(L, set_segmentDeg);
            LuaDLL.lua_setfield(L, -2, "set_segmentDeg");
            LuaDLL.lua_pushstdcallcfunction(L, get_circleR);
            LuaDLL.lua_setfield(L, -2, "get_circleR");
            LuaDLL.lua_pushstdcallcfunction(L, set_circleR);
            LuaDLL.lua_setfield(L, -2, "set_circleR");
            LuaDLL.lua_pushstdcallcfunction(L, addCircle);
            LuaDLL.lua_setfield(L, -2, "addCircle");
            LuaDLL.lua_pushstdcallcfunction(L, ClearAll);
            LuaDLL.lua_setfield(L, -2, "ClearAll");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentSmokeCircles");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentSmokeCircles");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Sets mtpMonoBehaviour as the metatable of the callback table, so lookups fall through to
        /// MonoBehaviour's callbacks. It then builds a table holding name and __gc, calls
        /// createcstable with the callback table, that table and a new empty table, makes the empty
        /// table its metatable, and stores it as the global ECComponentSmokeCircles.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentSmokeCircles");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentSmokeCircles");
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
            LuaDLL.lua_setglobal(L, "ECComponentSmokeCircles");
            LuaDLL.lua_pop(L, 1);
        }

        #endregion
    }
}
