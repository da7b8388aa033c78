/*
 * Makes a TweenWidth component usable from Lua through static native callbacks. Each instance
 * callback takes its target from stack slot 1 through Funcs.GetObj. If that target is nil,
 * destroyed or of another type, the callback raises a Lua error; otherwise it reads or writes one
 * member or calls one method. Register puts the callbacks in a table, stores it as the global
 * mtTweenWidth, and adds a proxy mtpTweenWidth whose __index is that table. SetMtLink reads the
 * parent's mtpUITweener global, so the registration of both classes must come first. SetMtLink
 * then chains missing keys to the parent and publishes the global TweenWidth table through
 * createcstable.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
    /// <summary>
    /// All members are static and the constructor below is empty, so instances of this class carry
    /// no state.
    /// </summary>
    public class LuaTweenWidth
    {
        public LuaTweenWidth()
        {
        }
        /// <summary>
        /// A readonly static that holds a reference to the same dictionary as LuaStatic.objs, not a
        /// copy, so entries added elsewhere show up here. get_isnil looks entries up by userdata
        /// address.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// The attribute lets native Lua code call this method, and the returned int is the number
        /// of values pushed. The cached widget is pushed under the type name UIWidget. When it is
        /// null or destroyed, a null handle with an empty name is pushed instead.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cachedWidget(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            // The as cast gives null for a value of another type, and comparing through
            // UnityEngine.Object uses Unity's equality, which also treats destroyed components as
            // null. All three cases end in the "nullobj call" error. In the Lua C API lua_error
            // does not return, so the return after it only satisfies the compiler.
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (((UnityEngine.Object)va_TweenWidthobj.cachedWidget) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_TweenWidthobj.cachedWidget, "UIWidget"); }
            return 1;
        }
        /// <summary>
        /// Returns one integer result. The value, from and to accessors below follow the same
        /// get/set pattern.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_width(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, ((int)(va_TweenWidthobj.width)));
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_width(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            // Argument 2 is not type-checked: whatever lua_tointeger yields for it is stored.
            // Nothing is pushed, so the method returns 0 results.
            va_TweenWidthobj.width = ((System.Int32)LuaDLL.lua_tointeger(L, (2)));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, ((int)(va_TweenWidthobj.value)));
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            va_TweenWidthobj.value = ((System.Int32)LuaDLL.lua_tointeger(L, (2)));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_from(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, ((int)(va_TweenWidthobj.from)));
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_from(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            va_TweenWidthobj.from = ((System.Int32)LuaDLL.lua_tointeger(L, (2)));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_to(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, ((int)(va_TweenWidthobj.to)));
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_to(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            va_TweenWidthobj.to = ((System.Int32)LuaDLL.lua_tointeger(L, (2)));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_updateTable(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Pushed as a Lua boolean rather than an integer.
            LuaDLL.lua_pushboolean(L, va_TweenWidthobj.updateTable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_updateTable(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }

            // lua_toboolean follows Lua truthiness, where only nil and false are false. So passing
            // 0 from Lua sets updateTable to true.
            va_TweenWidthobj.updateTable = ((System.Boolean)LuaDLL.lua_toboolean(L, (2)));
            return 0;
        }
        /// <summary>
        /// A static call with no self in slot 1. The arguments are a widget or nil, a number, an
        /// integer, and an optional type-name string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Begin(IntPtr L)
        {
            UIWidget va_Lua_UIWidget;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // A non-nil argument 1 is cast directly rather than with as. Anything other than a
                // UIWidget therefore throws InvalidCastException instead of raising the "nullobj
                // call" Lua error.
                va_Lua_UIWidget = (UIWidget)Funcs.GetObj(L, 1);
            }
            else { va_Lua_UIWidget = null; }
            double va_Lua_num;
            float va_Lua_float = 0;
            // The number is rounded to float precision before it is stored in the double, so the
            // value passed on is the float nearest the Lua number. For example, 0.1 arrives as
            // 0.1f.
            va_Lua_num = (float)LuaDLL.lua_tonumber(L, 2);
            va_Lua_float = (float)(va_Lua_num);
            int va_Lua_int = 0;
            va_Lua_int = LuaDLL.lua_tointeger(L, 3);
            TweenWidth va_TweenWidthobj = TweenWidth.Begin(va_Lua_UIWidget, va_Lua_float, va_Lua_int);
            // The type name defaults to the runtime class of the returned component, such as
            // TweenWidth. A fourth argument overrides it: Begin(w, 0.5, 200, "UITweener") pushes
            // the result under "UITweener". lua_isstring also accepts numbers, which lua_tostring
            // turns into their text.
            string typename = ((UnityEngine.Object)va_TweenWidthobj == null) ? string.Empty : va_TweenWidthobj.GetType().Name;
            if (LuaDLL.lua_isstring(L, 4))
            {
                typename = LuaDLL.lua_tostring(L, 4);
            }
            // A null or destroyed result still goes through addGameObject2Lua, with an empty name,
            // and the method returns 1 in both branches.
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.addGameObject2Lua(L, null, string.Empty); }
            else { LuaStatic.addGameObject2Lua(L, va_TweenWidthobj, typename); }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStartToCurrentValue(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Only forwards the call to the component and pushes nothing.
            va_TweenWidthobj.SetStartToCurrentValue();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEndToCurrentValue(IntPtr L)
        {
            TweenWidth va_TweenWidthobj = Funcs.GetObj(L, (1)) as TweenWidth;
            if (((UnityEngine.Object)va_TweenWidthobj) == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            va_TweenWidthobj.SetEndToCurrentValue();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The address of the userdata in slot 1 is the key into objs. Unlike the other
            // callbacks, this one never raises an error for a dead object; it reports one.
            IntPtr selfp = LuaDLL.lua_touserdata(L, 1);
            TweenWidth self = null;
            object obj = null;
            if (objs.TryGetValue(selfp.ToInt64(), out obj))
            {
                // The direct cast throws if the entry stored at this address is not a TweenWidth.
                self = (TweenWidth)obj;
                LuaDLL.lua_pushboolean(L, (UnityEngine.Object)self == null);
            }
            else
            {
                // An address with no entry in objs is reported as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        /// <summary>
        /// Builds the method table, storing each callback under its own name plus "unbind", which
        /// maps to LuaStatic.removeGameObjectFrameCache. The table stays on top of the stack, so
        /// after each push it sits at index -2 for setfield. Stack depth is the same at exit as at
        /// entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_cachedWidget);
            LuaDLL.lua_setfield(L, -2, "get_cachedWidget");
            LuaDLL.lua_pushstdcallcfunction(L, get_width);
            LuaDLL.lua_setfield(L, -2, "get_width");
            LuaDLL.lua_pushstdcallcfunction(L, set_width);
            LuaDLL.lua_setfield(L, -2, "set_width");
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, set_value);
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, get_from);
            LuaDLL.lua_setfield(L, -2, "get_from");
            LuaDLL.lua_pushstdcallcfunction(L, set_from);
            LuaDLL.lua_setfield(L, -2, "set_from");
            LuaDLL.lua_pushstdcallcfunction(L, get_to);
            LuaDLL.lua_setfield(L, -2, "get_to");
            LuaDLL.lua_pushstdcallcfunction(L, set_to);
            LuaDLL.lua_setfield(L, -2, "set_to");
            LuaDLL.lua_pushstdcallcfunction(L, get_updateTable);
            LuaDLL.lua_setfield(L, -2, "get_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, set_updateTable);
            LuaDLL.lua_setfield(L, -2, "set_updateTable");
            LuaDLL.lua_pushstdcallcfunction(L, Begin);
            LuaDLL.lua_setfield(L, -2, "Begin");
            LuaDLL.lua_pushstdcallcfunction(L, SetStartToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, SetEndToCurrentValue);
            LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // setglobal consumes the copy, which leaves the original on the stack for the proxy
            // step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtTweenWidth");
            // The new table gets __index pointing at the method table and becomes the global
            // mtpTweenWidth. Child classes chain to it in their own SetMtLink, as this class
            // chains to mtpUITweener.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpTweenWidth");
            // Pops the method table that Register pushed first.
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Reads globals set by Register, so it must run after this class and UITweener have both
        /// been registered. After lua_setmetatable, keys missing from mtTweenWidth resolve through
        /// the UITweener method table.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtTweenWidth");
            LuaDLL.lua_getglobal(L, "mtpUITweener");
            LuaDLL.lua_setmetatable(L, -2);
            // At this point the stack holds mtTweenWidth, then a table given name "TweenWidth" and
            // __gc set to LuaStatic.GameObjectGC, then an empty table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "TweenWidth");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 reaches back past the three values above the target slot. In turn
            // the three calls copy the method table, the named table and the empty table as the
            // three arguments to createcstable.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // pcall pops the function and its three arguments and keeps no results, leaving the
            // three tables.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the named table, which is then published as
            // the global TweenWidth. The final pop removes mtTweenWidth and restores the starting
            // stack depth.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "TweenWidth");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
