/*
 * Lets Lua access an ECComponentArmorShow. ArmorsMax and ArmorsMin are read-only, dataFilePath,
 * three armor colors and midPoint can be read and written, and CreateArmor and
 * CreateArmorsWithRotateGun can be called. Every accessor expects the component as argument 1 and
 * raises a Lua error if Funcs.GetObj cannot produce one. Register and SetMtLink publish the
 * functions through the same global-table scheme as the other binders: a method table, a proxy
 * whose __index points at it, and a class table. SetMtLink depends on the globals Register creates
 * and on mtpMonoBehaviour.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;

namespace LuaInterface
{
    public class LuaECComponentArmorShow
    {
        /// <summary>
        /// Points at LuaStatic.objs itself, so get_isnil shares entries with every binder that uses
        /// that map.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;


        /// <summary>
        /// No setter is registered for ArmorsMax or ArmorsMin, so Lua can read these values through
        /// this table but cannot assign them.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_ArmorsMax(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ret.ArmorsMax);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_ArmorsMin(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, ret.ArmorsMin);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_dataFilePath(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the field as a Lua string and returns it as the single result.
            LuaDLL.lua_pushstring(L, ret.dataFilePath);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_dataFilePath(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // In standard Lua, lua_tostring converts a numeric argument to its text form, so
            // passing 12 stores "12".
            ret.dataFilePath = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_weakArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Color is a struct, so it has no null case. It is pushed tagged with the type name
            // Color.
            LuaStatic.addGameObject2Lua(L, ret.weakArmorColor,"Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_weakArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // nil resets the field to new Color(), with all four channels 0. A non-nil value is
            // unboxed, so anything other than a boxed Color throws: InvalidCastException for
            // another type, or NullReferenceException if GetObj returns null.
            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.weakArmorColor = (Color)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.weakArmorColor = new Color();

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_midArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.addGameObject2Lua(L, ret.midArmorColor,"Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_midArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                // Same nil-to-default and unboxing rules as set_weakArmorColor.
                ret.midArmorColor = (Color)Funcs.GetObj(L, 2);

            }

            else
            {
                ret.midArmorColor = new Color();

            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_strongArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.addGameObject2Lua(L, ret.strongArmorColor,"Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_strongArmorColor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Same nil-to-default and unboxing rules as set_weakArmorColor.
            if (!(LuaDLL.lua_isnil(L, 2)))
            {
                ret.strongArmorColor = (Color)Funcs.GetObj(L, 2);
            }

            else
            {
                ret.strongArmorColor = new Color();
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_midPoint(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float field widens losslessly to the Lua number type.
            LuaDLL.lua_pushnumber(L, ret.midPoint);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_midPoint(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;

            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The Lua number is narrowed to float, so 0.1 is stored as about 0.100000001. In
            // standard Lua, lua_tonumber turns nil or non-numeric input into 0.
            ret.midPoint = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Called as (component, groupTag). The tag is forwarded and nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int CreateArmor(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string _groupTag;

            _groupTag = LuaDLL.lua_tostring(L, 2);
            ret.CreateArmor(_groupTag);
            return 0;
        }

        /// <summary>
        /// Called as (component, groupTag, angles), where angles is a Lua array of numbers read
        /// from index 1 up to its length.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int CreateArmorsWithRotateGun(IntPtr L)
        {
            ECComponentArmorShow ret = Funcs.GetObj(L, 1) as ECComponentArmorShow;
            if (ret == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string _groupTag;

            _groupTag = LuaDLL.lua_tostring(L, 2);
            float[] _gunAngles;

            // lua_objlen gives the table's array length. For nil or a number it is 0, so the loop
            // is skipped and an empty array is forwarded.
            int len = LuaDLL.lua_objlen(L, 3);
            List<float> varList = new List<float>();
            for (int iter = 0; iter < len; iter++)
            {
                float val = default(float);
                LuaDLL.lua_pushinteger(L, iter + 1);
                // Index -2 is the slot just below the pushed key. That slot holds the angles table
                // only when the table is the top argument, so this expects exactly three
                // arguments. Each pass pushes a key, swaps it for t[key] and pops it, keeping the
                // stack height steady. For example, {30, 90} gives len 2, reads 30 and 90, and
                // produces [30f, 90f].
                LuaDLL.lua_gettable(L, -2);
                // Entries that are not numbers become 0 through lua_tonumber.
                val = (float)LuaDLL.lua_tonumber(L, -1);
                LuaDLL.lua_pop(L, 1);
                varList.Add(val);
            }
            _gunAngles = varList.ToArray();
            ret.CreateArmorsWithRotateGun(_groupTag, _gunAngles);
            return 0;
        }

        /// <summary>
        /// Liveness test by userdata address in the shared objs map. It pushes true when the
        /// address is unknown, and otherwise pushes whether the stored reference equals null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // A non-userdata argument gives a NULL address, so the key looked up is 0.
            IntPtr obj = LuaDLL.lua_touserdata(L, 1);

            ECComponentArmorShow ret = null;

            object o = null;
            if (LuaECComponentArmorShow.objs.TryGetValue(obj.ToInt64(), out o))
            {
                // Throws InvalidCastException if that address maps to an object of another type.
                ret = (ECComponentArmorShow)o;
                LuaDLL.lua_pushboolean(L, ret == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Creates the method table T and two globals from it, mtECComponentArmorShow and
        /// mtpECComponentArmorShow, and leaves the stack height unchanged.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, get_ArmorsMax);
            LuaDLL.lua_setfield(L, -2, "get_ArmorsMax");
            LuaDLL.lua_pushstdcallcfunction(L, get_ArmorsMin);
            LuaDLL.lua_setfield(L, -2, "get_ArmorsMin");
            LuaDLL.lua_pushstdcallcfunction(L, get_dataFilePath);
            LuaDLL.lua_setfield(L, -2, "get_dataFilePath");
            LuaDLL.lua_pushstdcallcfunction(L, set_dataFilePath);
            LuaDLL.lua_setfield(L, -2, "set_dataFilePath");
            LuaDLL.lua_pushstdcallcfunction(L, get_weakArmorColor);
            LuaDLL.lua_setfield(L, -2, "get_weakArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, set_weakArmorColor);
            LuaDLL.lua_setfield(L, -2, "set_weakArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, get_midArmorColor);
            LuaDLL.lua_setfield(L, -2, "get_midArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, set_midArmorColor);
            LuaDLL.lua_setfield(L, -2, "set_midArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, get_strongArmorColor);
            LuaDLL.lua_setfield(L, -2, "get_strongArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, set_strongArmorColor);
            LuaDLL.lua_setfield(L, -2, "set_strongArmorColor");
            LuaDLL.lua_pushstdcallcfunction(L, get_midPoint);
            LuaDLL.lua_setfield(L, -2, "get_midPoint");
            LuaDLL.lua_pushstdcallcfunction(L, set_midPoint);
            LuaDLL.lua_setfield(L, -2, "set_midPoint");
            LuaDLL.lua_pushstdcallcfunction(L, CreateArmor);
            LuaDLL.lua_setfield(L, -2, "CreateArmor");
            LuaDLL.lua_pushstdcallcfunction(L, CreateArmorsWithRotateGun);
            LuaDLL.lua_setfield(L, -2, "CreateArmorsWithRotateGun");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The duplicate of T is consumed by setglobal, so T itself stays on the stack for the
            // proxy step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentArmorShow");
            // A fresh proxy P gets __index = T and is stored as mtpECComponentArmorShow. The pop
            // then removes T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentArmorShow");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, since it fetches mtECComponentArmorShow, and after
        /// mtpMonoBehaviour is set for the chaining to take effect.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {

            // setmetatable pops mtpMonoBehaviour and installs it as T's metatable, so lookups that
            // miss in T fall through to it.
            LuaDLL.lua_getglobal(L, "mtECComponentArmorShow");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // N becomes the class table, carrying name = "ECComponentArmorShow" and the shared
            // GameObjectGC as __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentArmorShow");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // With [T, N, C, createcstable] on the stack, three pushvalue(-4) calls copy T, N and
            // C in that order. pcall consumes the function and its three arguments and keeps no
            // results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // C becomes N's metatable, N is published as the global ECComponentArmorShow, and the
            // last pop removes T.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECComponentArmorShow");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
