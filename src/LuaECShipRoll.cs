/*
 * Binds ECShipRoll for Lua. Static callbacks read and write ECShipRoll.instance from slot 1.
 * Instance callbacks take the object at slot 1 and raise a Lua error when it does not resolve;
 * they cover four float fields, name, and an isnil check. Register builds the method table and
 * publishes it as mtECShipRoll, with a proxy mtpECShipRoll whose __index points to it. SetMtLink
 * must run afterwards: it chains that table to mtpMonoBehaviour and creates the global ECShipRoll
 * table through createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

namespace LuaInterface
{
    public class LuaECShipRoll
    {
        public LuaECShipRoll()
        {
        }

        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, keyed by userdata address as long.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;

        /// <summary>
        /// The field is static, so nothing is read from the stack. A non-null instance is pushed
        /// with the type name ECShipRoll; null goes through the empty-name call. One result is
        /// reported in both cases.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_instance(IntPtr L)
        {
            if (ECShipRoll.instance == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, ECShipRoll.instance, "ECShipRoll");
            }


            return 1;
        }

        /// <summary>
        /// The value is at slot 1, since there is no self argument. nil clears instance; any other
        /// value is cast to ECShipRoll and throws InvalidCastException if GetObj returns another
        /// type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_instance(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                ECShipRoll.instance = (ECShipRoll)Funcs.GetObj(L, 1);
            }
            else
            {
                ECShipRoll.instance = null;
            }


            return 0;
        }
        /// <summary>
        /// The float field is widened to a double for Lua, so the value read back is exact for
        /// whatever float is stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mRollcycle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.mRollcycle);

            return 1;
        }


        /// <summary>
        /// Narrows the Lua double to float. For example, 2.3 is stored as about 2.29999995, and
        /// get_mRollcycle returns 2.299999952316284 instead of 2.3. A slot-2 value that is not a
        /// number reads as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mRollcycle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.mRollcycle = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mPitchcycle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.mPitchcycle);

            return 1;
        }


        /// <summary>
        /// Same double-to-float narrowing as set_mRollcycle; a value that is not a number reads as
        /// 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mPitchcycle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.mPitchcycle = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mRollAngle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.mRollAngle);

            return 1;
        }


        /// <summary>
        /// Same narrowing rule. A round trip through get_mRollAngle can differ from the value
        /// passed in, beyond float precision.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mRollAngle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.mRollAngle = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mPitchAngle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.mPitchAngle);

            return 1;
        }


        /// <summary>
        /// Same narrowing rule as the other angle and cycle setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mPitchAngle(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.mPitchAngle = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }
        /// <summary>
        /// Pushes whatever o.name returns, read at the time of the call.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_name(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushstring(L, o.name);

            return 1;
        }


        /// <summary>
        /// Assigns the result of lua_tostring on slot 2 directly to o.name, with no check on the
        /// type of the slot-2 value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_name(IntPtr L)
        {
            ECShipRoll o = Funcs.GetObj(L, 1) as ECShipRoll;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.name = LuaDLL.lua_tostring(L, 2);

            return 0;
        }
        /// <summary>
        /// Never raises a Lua error. An unknown address pushes true, and a present entry pushes
        /// whether it compares equal to null. The hard cast throws if the entry holds another type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            ECShipRoll o = null;
            object temp_obj;
            if (objs.TryGetValue(ptr.ToInt64(), out temp_obj))
            {
                o = (ECShipRoll)temp_obj;
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Adds one field per callback plus unbind, which maps to
        /// LuaStatic.removeGameObjectFrameCache. The stack is balanced on exit: the table goes to
        /// global mtECShipRoll, a new table with __index pointing to it goes to mtpECShipRoll, and
        /// the original is popped.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_instance);
            LuaDLL.lua_setfield(L, -2, "get_instance");

            LuaDLL.lua_pushstdcallcfunction(L, set_instance);
            LuaDLL.lua_setfield(L, -2, "set_instance");

            LuaDLL.lua_pushstdcallcfunction(L, get_mRollcycle);
            LuaDLL.lua_setfield(L, -2, "get_mRollcycle");

            LuaDLL.lua_pushstdcallcfunction(L, set_mRollcycle);
            LuaDLL.lua_setfield(L, -2, "set_mRollcycle");

            LuaDLL.lua_pushstdcallcfunction(L, get_mPitchcycle);
            LuaDLL.lua_setfield(L, -2, "get_mPitchcycle");

            LuaDLL.lua_pushstdcallcfunction(L, set_mPitchcycle);
            LuaDLL.lua_setfield(L, -2, "set_mPitchcycle");

            LuaDLL.lua_pushstdcallcfunction(L, get_mRollAngle);
            LuaDLL.lua_setfield(L, -2, "get_mRollAngle");

            LuaDLL.lua_pushstdcallcfunction(L, set_mRollAngle);
            LuaDLL.lua_setfield(L, -2, "set_mRollAngle");

            LuaDLL.lua_pushstdcallcfunction(L, get_mPitchAngle);
            LuaDLL.lua_setfield(L, -2, "get_mPitchAngle");

            LuaDLL.lua_pushstdcallcfunction(L, set_mPitchAngle);
            LuaDLL.lua_setfield(L, -2, "set_mPitchAngle");

            LuaDLL.lua_pushstdcallcfunction(L, get_name);
            LuaDLL.lua_setfield(L, -2, "get_name");

            LuaDLL.lua_pushstdcallcfunction(L, set_name);
            LuaDLL.lua_setfield(L, -2, "set_name");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");


            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECShipRoll");

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");

            LuaDLL.lua_setglobal(L, "mtpECShipRoll");

            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Register must have run for this type and for MonoBehaviour first. After the first
        /// setmetatable, lookups that miss on mtECShipRoll fall through to mtpMonoBehaviour's
        /// __index. The next table gets a name field and GameObjectGC as __gc.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECShipRoll");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstring(L, "ECShipRoll");
            LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 reaches the next table up because the previous push shifted the
            // stack. The arguments are the method table, the class table and the fresh table.
            // Afterwards the fresh table becomes the class table's metatable, the class table
            // becomes global ECShipRoll, and the method table is popped.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECShipRoll");
            LuaDLL.lua_pop(L, 1);
        }

    }
}
