/*
 * Binds UIButtonColorExt to Lua with the same callback pattern. Each callback resolves argument 1
 * and raises a Lua error on failure. It then pushes a field, writes one from argument 2, or
 * forwards a boolean to OnPress or OnHover. The tweenTargets pair converts between the C# list and
 * a 1-based Lua array. Register publishes the method table as mtUIButtonColorExt and a proxy
 * holding it as __index as mtpUIButtonColorExt. SetMtLink then chains that table to
 * mtpMonoBehaviour and creates the global UIButtonColorExt, so Register and the MonoBehaviour
 * binding must both be done first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using Object = UnityEngine.Object;

namespace LuaInterface
{
    public class LuaUIButtonColorExt
    {
        public LuaUIButtonColorExt()
        {
        }
        /// <summary>
        /// A reference to the same dictionary instance as LuaStatic.objs, which get_isnil reads by
        /// userdata address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_defaultColor(IntPtr L)
        {
            // The as cast gives null for both an unresolved handle and a wrong type, and either
            // case takes the error branch.
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.defaultColor, "Color");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_defaultColor(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil stores default(Color), with all channels at 0. Otherwise the argument must unbox
            // to Color, or InvalidCastException is thrown.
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
        public static int get_tweenTargets(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // i counts every list element, null ones included, so C# index k always lands at Lua
            // key k+1. For example, [A, null, B] puts A at 1 and B at 3. tweenTargets must be
            // non-null, or the foreach throws NullReferenceException.
            int i = 0;
            LuaDLL.lua_newtable(L);
            foreach (GameObject iter in obj.tweenTargets)
            {
                if (iter == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, iter, "GameObject");
                }
                i++;
                // The stack is [.., array, value]. Pushing the key and inserting it below the
                // value gives [array, key, value], which lua_settable(-3) pops into array[key].
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            // The one result is the new array, which sits on top of the arguments.
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_tweenTargets(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The list is replaced with a fresh one rather than cleared, so code still holding the
            // old list keeps its contents. An empty Lua table leaves an empty list.
            obj.tweenTargets = new List<GameObject>();
            // lua_objlen gives the array length of argument 2, and the loop reads keys 1 through
            // len.
            int len = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < len; i++)
            {
                GameObject iter = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // Index -2 is the table only while the stack holds exactly two arguments plus the
                // pushed key, so this callback expects exactly two arguments. The pop at the end
                // of each pass restores that layout.
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes a null entry, keeping list positions aligned with the Lua
                // keys.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    // A non-nil element that does not resolve to a GameObject throws
                    // InvalidCastException, leaving the list partly filled.
                    iter = (GameObject)Funcs.GetObj(L, -1);
                }
                else
                {
                    iter = null;
                }
                LuaDLL.lua_pop(L, 1);
                obj.tweenTargets.Add(iter);
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_hover(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil stores default(Color); anything else must unbox to Color.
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
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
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
        public static int get_duration(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.duration);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_duration(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields 0 for a non-numeric argument, and the value is narrowed to
            // float.
            obj.duration = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int OnPress(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool isPressed = false;
            // lua_toboolean makes only nil and false into false, so a missing argument forwards
            // false.
            isPressed = LuaDLL.lua_toboolean(L, 2);
            obj.OnPress(isPressed);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int OnHover(IntPtr L)
        {
            UIButtonColorExt obj = Funcs.GetObj(L, 1) as UIButtonColorExt;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool isOver = false;
            // A missing argument forwards false; a number 0 forwards true.
            isOver = LuaDLL.lua_toboolean(L, 2);
            obj.OnHover(isOver);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // True is pushed when the userdata address has no entry in objs or its entry equals
            // null. No nullobj error is raised here, and an entry of another type makes the cast
            // throw.
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            UIButtonColorExt obj = null;
            object o = null;
            if (objs.TryGetValue(ud.ToInt64(), out o))
            {
                obj = (UIButtonColorExt)o;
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
            // The method table stays at -1 while each setfield(-2) pops a function into it. unbind
            // goes directly to LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_defaultColor));
            LuaDLL.lua_setfield(L, -2, "get_defaultColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_defaultColor));
            LuaDLL.lua_setfield(L, -2, "set_defaultColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_tweenTargets));
            LuaDLL.lua_setfield(L, -2, "get_tweenTargets");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_tweenTargets));
            LuaDLL.lua_setfield(L, -2, "set_tweenTargets");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_hover));
            LuaDLL.lua_setfield(L, -2, "get_hover");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_hover));
            LuaDLL.lua_setfield(L, -2, "set_hover");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pressed));
            LuaDLL.lua_setfield(L, -2, "get_pressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pressed));
            LuaDLL.lua_setfield(L, -2, "set_pressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_duration));
            LuaDLL.lua_setfield(L, -2, "get_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_duration));
            LuaDLL.lua_setfield(L, -2, "set_duration");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(OnPress));
            LuaDLL.lua_setfield(L, -2, "OnPress");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(OnHover));
            LuaDLL.lua_setfield(L, -2, "OnHover");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            
            // setglobal consumes the copy, keeping the original for the proxy built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIButtonColorExt");
            
            // Stores proxy.__index = methods and publishes the proxy as mtpUIButtonColorExt. The
            // final pop then removes the method table so the stack is left unchanged.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIButtonColorExt");
            
            LuaDLL.lua_pop(L, 1);
        }
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIButtonColorExt");
            // The method table inherits from MonoBehaviour's proxy rather than
            // UIWidgetContainer's, so missing keys resolve through mtpMonoBehaviour.__index.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // The class table is named UIButtonColorExt and gets LuaStatic.GameObjectGC as its
            // __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIButtonColorExt");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // With [methods, class, meta, createcstable] on the stack, each pushvalue(-4) copies
            // the next slot up. The call is therefore createcstable(methods, class, meta), with no
            // results kept.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // meta becomes the class table's metatable, and the class table is then stored as the
            // global UIButtonColorExt.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIButtonColorExt");
            
            // Pops the leftover method table, restoring the caller's stack.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
