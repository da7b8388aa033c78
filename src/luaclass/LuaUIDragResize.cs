/*
 * Lets Lua read and write a UIDragResize component's target widget, pivot and size limits, using
 * the same callback pattern. Argument 1 is resolved to the component, and anything other than a
 * UIDragResize raises a Lua error. Each getter pushes one value, while each setter reads argument
 * 2 and pushes none. Register publishes the callback table as mtUIDragResize and a table whose
 * __index points to it as mtpUIDragResize. SetMtLink relies on those globals and on
 * mtpMonoBehaviour: it chains the callback table to mtpMonoBehaviour and creates the UIDragResize
 * global through createcstable.
 */
namespace LuaInterface {
    using System;
    using UnityEngine;

    public class LuaUIDragResize {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, keyed by userdata address.
        /// get_isnil below reads it.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        public LuaUIDragResize() {
        }

        /// <summary>
        /// Pushes target through addGameObject2Lua, tagged UIWidget when set and with an empty type
        /// name when null. Returns 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L) {
            // "as" turns both a lookup miss and an object of the wrong type into null, so both
            // take the error path.
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                // lua_error raises the value on top of the stack as a Lua error and does not
                // return normally in the Lua C API.
                LuaDLL.lua_error(L);
                return 1;
            }
            if (component.target == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, component.target, "UIWidget");
            }
            return 1;
        }

        /// <summary>
        /// An explicit nil clears target. Any other value is cast directly to UIWidget, so a value
        /// of another type throws InvalidCastException instead of raising a Lua error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                component.target = (UIWidget) Funcs.GetObj(L, 2);
            } else {
                component.target = null;
            }
            return 0;
        }

        /// <summary>
        /// The pivot enum is pushed as its underlying integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pivot(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) component.pivot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pivot(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No range check: an integer outside UIWidget.Pivot's members is stored as given, and
            // a non-number argument stores the member whose value is 0.
            component.pivot = (UIWidget.Pivot) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes minWidth as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minWidth(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, component.minWidth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minWidth(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The setters never compare the min and max pairs, so setting minWidth to 200 while
            // maxWidth is 100 is accepted here. A non-number argument stores 0.
            component.minWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes minHeight as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_minHeight(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, component.minHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_minHeight(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored as converted, with no check against maxHeight.
            component.minHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes maxWidth as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxWidth(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, component.maxWidth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxWidth(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored as converted, with no check against minWidth.
            component.maxWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes maxHeight as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxHeight(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, component.maxHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxHeight(IntPtr L) {
            UIDragResize component = Funcs.GetObj(L, 1) as UIDragResize;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Stored as converted, with no check against minHeight.
            component.maxHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes true when objs has no entry for the address of argument 1, and otherwise pushes
        /// whether the stored reference compares equal to null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L) {
            IntPtr ptr;
            // A value that is not userdata yields a zero pointer, so it is found only if key 0 is
            // in objs.
            ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragResize component = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2)) {
                // The direct cast requires the stored object to be a UIDragResize or null.
                component = (UIDragResize) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds callback table T, with each callback under its own name and unbind mapped to
        /// removeGameObjectFrameCache. It stores T as mtUIDragResize and stores a table whose
        /// __index is T as mtpUIDragResize.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_target));
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_target));
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pivot));
            LuaDLL.lua_setfield(L, -2, "get_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pivot));
            LuaDLL.lua_setfield(L, -2, "set_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_minWidth));
            LuaDLL.lua_setfield(L, -2, "get_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_minWidth));
            LuaDLL.lua_setfield(L, -2, "set_minWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_minHeight));
            LuaDLL.lua_setfield(L, -2, "get_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_minHeight));
            LuaDLL.lua_setfield(L, -2, "set_minHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maxWidth));
            LuaDLL.lua_setfield(L, -2, "get_maxWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maxWidth));
            LuaDLL.lua_setfield(L, -2, "set_maxWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maxHeight));
            LuaDLL.lua_setfield(L, -2, "get_maxHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maxHeight));
            LuaDLL.lua_setfield(L, -2, "set_maxHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy of T is consumed by setglobal, which keeps T on the stack so it can become
            // __index of the new table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragResize");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragResize");
            // Pops T, which returns the stack to its entry depth.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Gives T mtpMonoBehaviour as its metatable, so lookups missing from T continue there. It
        /// then builds table N (name and __gc) and a table C, passes T, N and C to createcstable,
        /// sets C as N's metatable and stores N as global UIDragResize.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIDragResize");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragResize");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Stack is [T, N, C, createcstable]. Each pushvalue -4 reaches the next slot up as the
            // stack grows, pushing T, then N, then C.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C into N's metatable. setglobal then pops N, and the final pop removes T.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragResize");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
