/*
 * Exposes the fields of an ECComponentFly to Lua through static lua_CFunction callbacks. Each
 * getter takes the component from stack index 1 and pushes one field, and each setter writes the
 * value at index 2 into that field. Register collects every callback, plus get_isnil and unbind,
 * into one table. It publishes that table as the global mtECComponentFly and publishes
 * mtpECComponentFly, whose __index points at it. SetMtLink reads those globals and
 * mtpMonoBehaviour, so it depends on Register having run for this type and for MonoBehaviour
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable SA1312, SA1313, SA1600

namespace LuaInterface
{
    public class LuaECComponentFly
    {
        /// <summary>
        /// reference to full object table
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mSpeedMax(IntPtr L)
        {
            // The as cast gives null both when no object is found and when it is of another type,
            // so both cases reach the Lua error path below.
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.mSpeedMax);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mSpeedMax(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tonumber gives 0 for a value that is neither a number nor a numeric string, so a
            // bad argument sets mSpeedMax to 0 instead of failing. The double is also narrowed to
            // float.
            obj.mSpeedMax = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mDest(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Vector3 is a struct, so the helper receives a copy; only set_mDest can change mDest
            // from Lua.
            LuaStatic.WriteVector3ToLua(L, obj.mDest);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mDest(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            Vector3 var0 = default(Vector3);
            var0 = LuaStatic.ReadVector3FromLua(L, 2);
            obj.mDest = var0;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_Height(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.Height);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_Height(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // As with mSpeedMax, a non-number argument sets Height to 0.
            obj.Height = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_group(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.group);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_group(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_tointeger gives 0 for a non-number, and set_mState below behaves the same way.
            obj.group = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mAir(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A null plane still goes through addGameObject2Lua, with an empty type name, so both
            // branches return one result.
            if (obj.mAir == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.mAir, "ECComponentPlane");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mAir(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Nil clears the reference. Any other value is fetched with GetObj and cast directly,
            // so an object that is not an ECComponentPlane makes the cast throw.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.mAir = (ECComponentPlane)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.mAir = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_mState(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, obj.mState);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_mState(IntPtr L)
        {
            ECComponentFly obj = Funcs.GetObj(L, 1) as ECComponentFly;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.mState = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The raw userdata address at index 1, widened to long, is the key that objs uses for
            // this object.
            IntPtr luapointer = LuaDLL.lua_touserdata(L, 1);
            ECComponentFly obj = null;
            object monoPointer = null;

            // An address with no entry counts as nil, so an unbound handle answers true. A known
            // entry answers whether the stored reference compares equal to null.
            if (objs.TryGetValue(luapointer.ToInt64(), out monoPointer))
            {
                obj = (ECComponentFly)(monoPointer);
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            // Each setfield at -2 below stores the function just pushed and pops it, which keeps
            // the method table on top throughout.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_mSpeedMax);
            LuaDLL.lua_setfield(L, -2, "get_mSpeedMax");

            LuaDLL.lua_pushstdcallcfunction(L, set_mSpeedMax);
            LuaDLL.lua_setfield(L, -2, "set_mSpeedMax");

            LuaDLL.lua_pushstdcallcfunction(L, get_mDest);
            LuaDLL.lua_setfield(L, -2, "get_mDest");

            LuaDLL.lua_pushstdcallcfunction(L, set_mDest);
            LuaDLL.lua_setfield(L, -2, "set_mDest");

            LuaDLL.lua_pushstdcallcfunction(L, get_Height);
            LuaDLL.lua_setfield(L, -2, "get_Height");

            LuaDLL.lua_pushstdcallcfunction(L, set_Height);
            LuaDLL.lua_setfield(L, -2, "set_Height");

            LuaDLL.lua_pushstdcallcfunction(L, get_group);
            LuaDLL.lua_setfield(L, -2, "get_group");

            LuaDLL.lua_pushstdcallcfunction(L, set_group);
            LuaDLL.lua_setfield(L, -2, "set_group");

            LuaDLL.lua_pushstdcallcfunction(L, get_mAir);
            LuaDLL.lua_setfield(L, -2, "get_mAir");

            LuaDLL.lua_pushstdcallcfunction(L, set_mAir);
            LuaDLL.lua_setfield(L, -2, "set_mAir");

            LuaDLL.lua_pushstdcallcfunction(L, get_mState);
            LuaDLL.lua_setfield(L, -2, "get_mState");

            LuaDLL.lua_pushstdcallcfunction(L, set_mState);
            LuaDLL.lua_setfield(L, -2, "set_mState");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");

            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache, not to a callback in
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // The table is duplicated so setglobal can consume the copy and leave the original for
            // the __index table built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentFly");

            // Stack trace: [methods, proxy], then [methods, proxy, methods]; setfield sets
            // proxy.__index = methods, setglobal names proxy mtpECComponentFly, and the pop leaves
            // the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentFly");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentFly");

            // mtpMonoBehaviour becomes the metatable of the method table, so a key missing here is
            // looked up through that table's __index.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);

            // New table T, which receives the type name and the __gc hook; the stack is now
            // [methods, T].
            LuaDLL.lua_newtable(L);

            // name
            LuaDLL.lua_pushstring(L, "ECComponentFly");
            LuaDLL.lua_setfield(L, -2, "name");

            // __gc
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

            // tip
            LuaDLL.lua_newtable(L);
            // The stack is now [methods, T, U, createcstable].
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each push shifts the stack by one, so -4 names methods, then T, then U, and
            // createcstable receives them in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(methods, T, U) in protected mode and keeps no results; on
            // success the stack returns to [methods, T, U].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops T and makes it U's metatable, leaving [methods, U].
            LuaDLL.lua_setmetatable(L, -2);

            // U becomes the global ECComponentFly, and the final pop removes the method table, so
            // the stack ends as it began.
            LuaDLL.lua_setglobal(L, "ECComponentFly");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
