/*
 * Exposes a UIButtonColor component to Lua through static C callbacks. Each getter or setter
 * resolves the target from stack slot 1 and raises a Lua error when it cannot. If it resolves, the
 * callback either pushes one result or writes the value taken from slot 2. Register collects the
 * callbacks into a method table, publishes it as the global mtUIButtonColor, and wraps it as the
 * __index of a second global, mtpUIButtonColor. SetMtLink reads both of those globals back, so it
 * must run after Register and after mtpUIWidgetContainer exists. It then chains the method table
 * to UIWidgetContainer's proxy and builds the global UIButtonColor through createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaUIButtonColor
    {
        public LuaUIButtonColor()
        {
        }
        /// <summary>
        /// Holds a reference to the same dictionary instance as LuaStatic.objs, so entries added or
        /// removed there are seen here. get_isnil uses it keyed by a userdata address converted to
        /// long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_state(IntPtr L)
        {
            // Argument 1 is the Lua-side handle. The as cast yields null both when nothing is
            // resolved and when the resolved object is another type, and both cases take the error
            // branch.
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.state);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_state(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger yields 0 for a non-numeric argument. The enum cast is unchecked, so
            // any integer is stored, even one that matches no State member.
            obj.state = (UIButtonColor.State)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_defaultColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value is handed to addGameObject2Lua together with the type name Color, as the
            // other Color getters below also do.
            LuaStatic.addGameObject2Lua(L, obj.defaultColor, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_defaultColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument stores default(Color), with all four channels at 0. Any other value
            // is unboxed, so a resolved object that is not a boxed Color throws
            // InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.defaultColor = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.defaultColor = default(Color);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isEnabled(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.isEnabled);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isEnabled(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean treats only nil and false as false. A missing argument therefore
            // stores false, while a number 0 or an empty string stores true.
            obj.isEnabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_tweenTarget(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null target is pushed with an empty type name; a non-null one is pushed under the
            // GameObject type name.
            if (obj.tweenTarget == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.tweenTarget, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_tweenTarget(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the target. Any other value is cast to GameObject, which throws
            // InvalidCastException when the resolved object is of another type.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.tweenTarget = (GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.tweenTarget = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_hover(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.hover, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_hover(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same nil rule as set_defaultColor: nil stores default(Color), otherwise the argument
            // must unbox to Color.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.hover = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.hover = default(Color);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_pressed(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.pressed, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_pressed(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil stores default(Color); anything else must unbox to Color.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.pressed = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.pressed = default(Color);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_disabledColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.disabledColor, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_disabledColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil stores default(Color); anything else must unbox to Color.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.disabledColor = (Color)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.disabledColor = default(Color);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_duration(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // duration is pushed as a Lua number, so scripts read it as a plain numeric value.
            LuaDLL.lua_pushnumber(L, obj.duration);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_duration(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields 0 for a non-numeric argument, and the result is narrowed to
            // float. For example, 0.1 from Lua becomes the nearest float, 0.100000001.
            obj.duration = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ResetDefaultColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ResetDefaultColor();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetState(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The initial values are overwritten at once. A missing argument 2 gives state 0, and
            // a missing or nil argument 3 gives immediate false.
            UIButtonColor.State state = UIButtonColor.State.Normal;
            state = (UIButtonColor.State)LuaDLL.lua_tointeger(L, 2);
            bool immediate = false;
            immediate = LuaDLL.lua_toboolean(L, 3);
            obj.SetState(state, immediate);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int UpdateColor(IntPtr L)
        {
            UIButtonColor obj = Funcs.GetObj(L, 1) as UIButtonColor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool instant = false;
            // Only nil or false in argument 2 give instant false; a missing argument counts as
            // nil.
            instant = LuaDLL.lua_toboolean(L, 2);
            obj.UpdateColor(instant);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata's address is the key. True is pushed when the key is absent or when the
            // stored entry compares equal to null.
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            UIButtonColor obj = null;
            object o = null;
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                // The cast assumes the entry under this address is a UIButtonColor or null. An
                // entry of another type throws InvalidCastException.
                obj = (UIButtonColor)o;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // The method table stays at index -1 throughout. Each lua_setfield(L, -2, name) pops
            // the function just pushed into that table under the given name.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_state));
            LuaDLL.lua_setfield(L, -2, "get_state");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_state));
            LuaDLL.lua_setfield(L, -2, "set_state");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_defaultColor));
            LuaDLL.lua_setfield(L, -2, "get_defaultColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_defaultColor));
            LuaDLL.lua_setfield(L, -2, "set_defaultColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isEnabled));
            LuaDLL.lua_setfield(L, -2, "get_isEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isEnabled));
            LuaDLL.lua_setfield(L, -2, "set_isEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_tweenTarget));
            LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_hover));
            LuaDLL.lua_setfield(L, -2, "get_hover");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_hover));
            LuaDLL.lua_setfield(L, -2, "set_hover");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pressed));
            LuaDLL.lua_setfield(L, -2, "get_pressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pressed));
            LuaDLL.lua_setfield(L, -2, "set_pressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_disabledColor));
            LuaDLL.lua_setfield(L, -2, "get_disabledColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_disabledColor));
            LuaDLL.lua_setfield(L, -2, "set_disabledColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_duration));
            LuaDLL.lua_setfield(L, -2, "get_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_duration));
            LuaDLL.lua_setfield(L, -2, "set_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ResetDefaultColor));
            LuaDLL.lua_setfield(L, -2, "ResetDefaultColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetState));
            LuaDLL.lua_setfield(L, -2, "SetState");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(UpdateColor));
            LuaDLL.lua_setfield(L, -2, "UpdateColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind has no wrapper in this class and goes straight to
            // LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            
            // lua_setglobal consumes this copy, leaving the original on the stack for the proxy
            // step below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIButtonColor");
            
            // The stack goes from [methods, proxy] to [methods, proxy, methods]. setfield stores
            // proxy.__index = methods, and setglobal pops the proxy as mtpUIButtonColor, so any
            // value using the proxy as metatable finds these callbacks.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIButtonColor");
            
            // Pops the method table so that Register leaves the stack as it found it.
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            // The stack becomes [methods, mtpUIWidgetContainer]. setmetatable pops the proxy onto
            // the methods, so a key missing here falls through that proxy's __index to the
            // UIWidgetContainer methods.
            LuaDLL.lua_getglobal(L, "mtUIButtonColor");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            LuaDLL.lua_setmetatable(L, -2);
            // This table becomes the global UIButtonColor. It carries its name and a __gc of
            // LuaStatic.GameObjectGC.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIButtonColor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is [methods, class, meta, createcstable]. Each pushvalue(-4) reaches one
            // slot higher because the previous push shifted the indices, so the copies arrive as
            // methods, class, meta. The call is createcstable(methods, class, meta) with no
            // results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops meta and makes it the metatable of the class table at -2. setglobal then pops
            // the class table as UIButtonColor.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIButtonColor");
            
            // Only the method table remains, and popping it restores the caller's stack.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
