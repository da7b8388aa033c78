/*
 * Binds ECPlaneCrashed for Lua through per-instance callbacks that each take the object at slot 1.
 * These cover the callback integer, speedX, Init, Reset, an isnil check, and Callback. Callback
 * stores a Lua function in the registry and keeps the returned integer key in the object's
 * callback field; get_callback and set_callback expose that same integer. Register publishes
 * mtECPlaneCrashed and mtpECPlaneCrashed, and SetMtLink then chains them to mtpMonoBehaviour and
 * creates the global ECPlaneCrashed table.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaECPlaneCrashed
    {
        public LuaECPlaneCrashed()
        {
        }

        /// <summary>
        /// Shares the LuaStatic.objs dictionary instance; keys are userdata addresses as long.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;

        /// <summary>
        /// After Callback has run, this pushes the registry key it stored, not the function itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_callback(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, o.callback);

            return 1;
        }


        /// <summary>
        /// Overwrites the stored key with any integer. A slot-2 value that is not a number reads as
        /// 0 under lua_tointeger.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_callback(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.callback = LuaDLL.lua_tointeger(L, 2);

            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_speedX(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.speedX);

            return 1;
        }


        /// <summary>
        /// lua_tonumber returns a double that is narrowed to float. For example, 0.1 is stored as
        /// about 0.100000001, and get_speedX then returns 0.10000000149011612.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_speedX(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.speedX = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        /// <summary>
        /// Layout: slot 2 targetPoint as one Vector3 value, slot 3 rotateY, slot 4 backDis. Missing
        /// numbers read as 0 under lua_tonumber.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Init(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector3 targetPoint = new Vector3();
            targetPoint = LuaStatic.ReadVector3FromLua(L, 2);
            float rotateY = 0;
            rotateY = (float)(LuaDLL.lua_tonumber(L, 3));
            float backDis = 0;
            backDis = (float)(LuaDLL.lua_tonumber(L, 4));

            o.Init(targetPoint, (float)rotateY, (float)backDis);

            return 0;
        }

        /// <summary>
        /// Takes no arguments beyond self and pushes nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reset(IntPtr L)
        {
            ECPlaneCrashed o = Funcs.GetObj(L, 1) as ECPlaneCrashed;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.Reset();

            return 0;
        }

        /// <summary>
        /// Pushes true both for an address unknown to objs and for an entry that compares equal to
        /// null. It never raises a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            ECPlaneCrashed o = null;
            object temp_obj;
            if (objs.TryGetValue(ptr.ToInt64(), out temp_obj))
            {
                o = (ECPlaneCrashed)temp_obj;
                LuaDLL.lua_pushboolean(L, o == null);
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

            LuaDLL.lua_pushstdcallcfunction(L, get_callback);
            LuaDLL.lua_setfield(L, -2, "get_callback");

            LuaDLL.lua_pushstdcallcfunction(L, set_callback);
            LuaDLL.lua_setfield(L, -2, "set_callback");

            LuaDLL.lua_pushstdcallcfunction(L, get_speedX);
            LuaDLL.lua_setfield(L, -2, "get_speedX");

            LuaDLL.lua_pushstdcallcfunction(L, set_speedX);
            LuaDLL.lua_setfield(L, -2, "set_speedX");

            LuaDLL.lua_pushstdcallcfunction(L, Init);
            LuaDLL.lua_setfield(L, -2, "Init");

            LuaDLL.lua_pushstdcallcfunction(L, Reset);
            LuaDLL.lua_setfield(L, -2, "Reset");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");


            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Callback is the only entry whose name does not follow the get_/set_ pattern.
            LuaDLL.lua_pushstdcallcfunction(L, Callback);
            LuaDLL.lua_setfield(L, -2, "Callback");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECPlaneCrashed");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpECPlaneCrashed");

            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECPlaneCrashed");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "ECPlaneCrashed");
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
            LuaDLL.lua_setglobal(L, "ECPlaneCrashed");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Expects self at slot 1 and a Lua function at slot 2. The try block turns any managed
        /// exception into a Lua error that carries the exception text.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Callback(IntPtr L)
        {
            string error = null;
            try
            {
                IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
                object temp_obj = null;
                ECPlaneCrashed o = null;
                // An address missing from objs raises a Lua error at once. A present entry of
                // another type yields null from the as-cast, so the assignment below throws and
                // ends in the catch path.
                if (objs.TryGetValue(ptr.ToInt64(), out temp_obj))
                {
                    o = objs[ptr.ToInt64()] as ECPlaneCrashed;
                }
                else
                {
                    LuaStatic.traceback(L, "Lua traceback:");
                    LuaDLL.lua_error(L);
                    return 1;
                }

                // Copies slot 2 to the top so that luaL_ref can pop the copy into the registry and
                // return an integer key. The original argument stays in place.
                LuaDLL.lua_pushvalue(L, 2);
                var temp_ref_0 = LuaDLL.luaL_ref(L, (int)LuaIndexes.LUA_REGISTRYINDEX);
                o.callback = temp_ref_0;

                return 1;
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
