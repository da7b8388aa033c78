/*
 * Lets Lua read and write a UISlider's sliderValue and inverted through static callbacks that take
 * the component as stack argument 1, and lets it test a handle with get_isnil. Register publishes
 * the method table as mtUISlider and an __index wrapper as mtpUISlider. SetMtLink must run after
 * that, and only once mtpUIProgressBar also exists, because it chains the methods to that global
 * and then builds the global UISlider.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LuaInterface {
    public class LuaUISlider {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sliderValue(IntPtr L)
        {
            // The as cast turns both a missing object and an object of another type into null, so
            // either one takes the branch that writes a traceback and raises a Lua error.
            UISlider cs_entity = Funcs.GetObj(L, 1) as UISlider;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, cs_entity.sliderValue);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sliderValue(IntPtr L)
        {
            UISlider cs_entity = Funcs.GetObj(L, 1) as UISlider;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The double from Lua is narrowed to float, so 0.1 is stored as about 0.10000000149;
            // returning 0 means no results are pushed.
            cs_entity.sliderValue = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_inverted(IntPtr L)
        {
            UISlider cs_entity = Funcs.GetObj(L, 1) as UISlider;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, cs_entity.inverted);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_inverted(IntPtr L)
        {
            UISlider cs_entity = Funcs.GetObj(L, 1) as UISlider;
            if (cs_entity == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Only nil and false read as false, so passing 0 or an empty string sets inverted to
            // true.
            cs_entity.inverted = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Looks the userdata address up in objs directly, so an unknown handle answers true
            // instead of raising an error.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UISlider cs_entity = null;
            object obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj)) {
                cs_entity = (UISlider)obj;
                LuaDLL.lua_pushboolean(L, cs_entity == null ? true: false);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sliderValue));
            LuaDLL.lua_setfield(L, -2, "get_sliderValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sliderValue));
            LuaDLL.lua_setfield(L, -2, "set_sliderValue");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_inverted));
            LuaDLL.lua_setfield(L, -2, "get_inverted");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_inverted));
            LuaDLL.lua_setfield(L, -2, "set_inverted");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy lets the method table become the global mtUISlider while the original stays
            // on the stack to serve as the __index of mtpUISlider; the final pop restores the
            // stack as it was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUISlider");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUISlider");
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            // With mtpUIProgressBar as its metatable, names missing from the UISlider method table
            // are looked up through mtpUIProgressBar's __index.
            LuaDLL.lua_getglobal(L, "mtUISlider");
            LuaDLL.lua_getglobal(L, "mtpUIProgressBar");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UISlider");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches one slot deeper as the stack grows: from [method table,
            // name table, empty table, createcstable] the three calls copy the three tables in
            // that order as createcstable's arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UISlider");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
