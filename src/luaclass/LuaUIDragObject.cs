/*
 * Lets Lua read and write a UIDragObject component's fields and call two of its methods, through
 * callbacks that work on the Lua stack, and builds the Lua tables that route lookups to those
 * callbacks. Each callback takes the component from argument 1 through Funcs.GetObj and raises a
 * Lua error when that is not a UIDragObject. Otherwise it reads or writes one member and returns
 * how many values it left on the Lua stack. Register must run before SetMtLink: it publishes the
 * callback table as mtUIDragObject, which SetMtLink then chains to mtpMonoBehaviour and passes to
 * createcstable. get_isnil reads the shared objs map, which is keyed by userdata address.
 */
namespace LuaInterface {
    using System;
    using UnityEngine;

    public class LuaUIDragObject {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs. It maps the 64-bit address of
        /// a Lua userdata block to the C# object registered for it, and only get_isnil reads it
        /// here.
        /// </summary>
        public static readonly System.Collections.Generic.Dictionary<long, object> objs = LuaStatic.objs;

        public LuaUIDragObject() {
        }

        /// <summary>
        /// Getter: pushes dragMovement through LuaStatic.WriteVector3ToLua and returns 1, the
        /// number of results left for Lua under the lua_CFunction convention.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dragMovement(IntPtr L) {
            // "as" gives null both when GetObj finds nothing and when it finds an object of
            // another type, so both cases take the error path below.
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                // In the Lua C API, lua_error raises the value on top of the stack as an error and
                // does not return normally. The return that follows only gives this path a value.
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, component.dragMovement);
            return 1;
        }

        /// <summary>
        /// Setter: reads argument 2 as a Vector3 and assigns it. It returns 0 because nothing is
        /// pushed back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dragMovement(IntPtr L) {
            Vector3 dragMovement;
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            dragMovement = new Vector3();
            dragMovement = LuaStatic.ReadVector3FromLua(L, 2);
            component.dragMovement = dragMovement;
            return 0;
        }

        /// <summary>
        /// Pushes target through addGameObject2Lua in both cases. A null target is passed with an
        /// empty type name, and a set one is tagged Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (component.target == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, component.target, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// An explicit nil clears target. Any other value is resolved by Funcs.GetObj and cast
        /// directly to Transform, so a value that resolves to another type throws
        /// InvalidCastException rather than taking the Lua error path used for argument 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                component.target = (Transform) Funcs.GetObj(L, 2);
            } else {
                component.target = null;
            }
            return 0;
        }

        /// <summary>
        /// Same Vector3 round trip as get_dragMovement, applied to scrollMomentum.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scrollMomentum(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, component.scrollMomentum);
            return 1;
        }

        /// <summary>
        /// Argument 2 is read as a Vector3 and replaces scrollMomentum whole; nothing is pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scrollMomentum(IntPtr L) {
            Vector3 scrollMomentum;
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            scrollMomentum = new Vector3();
            scrollMomentum = LuaStatic.ReadVector3FromLua(L, 2);
            component.scrollMomentum = scrollMomentum;
            return 0;
        }

        /// <summary>
        /// Pushes the flag as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_restrictWithinPanel(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, component.restrictWithinPanel);
            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truth rules, where only nil and false count as false. Passing
        /// 0 therefore sets restrictWithinPanel to true.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_restrictWithinPanel(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            component.restrictWithinPanel = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Same null-or-tagged push as get_target, tagged UIRect when contentRect is set.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_contentRect(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (component.contentRect == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            } else {
                LuaStatic.addGameObject2Lua(L, component.contentRect, "UIRect");
            }
            return 1;
        }

        /// <summary>
        /// Nil clears contentRect. Any other value must resolve to a UIRect because of the direct
        /// cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_contentRect(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                component.contentRect = (UIRect) Funcs.GetObj(L, 2);
            } else {
                component.contentRect = null;
            }
            return 0;
        }

        /// <summary>
        /// The enum crosses to Lua as its underlying integer: it is cast to int and pushed as a Lua
        /// integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dragEffect(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) component.dragEffect);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dragEffect(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to UIDragObject.DragEffect with no range check, so any
            // integer is stored even when no member has that value. A non-number argument converts
            // to 0 and stores the enum's zero value.
            component.dragEffect = (UIDragObject.DragEffect) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The float is widened to a Lua number, so a stored 0.1f reads back in Lua as
        /// 0.100000001490116.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_momentumAmount(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, component.momentumAmount);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_momentumAmount(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber returns a double, which is narrowed to float here. A non-number
            // argument gives 0.
            component.momentumAmount = (float) LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Forwards to the component's CancelMovement and pushes nothing, so it returns 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CancelMovement(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            component.CancelMovement();
            return 0;
        }

        /// <summary>
        /// Forwards to the component's CancelSpring with no arguments or results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CancelSpring(IntPtr L) {
            UIDragObject component = Funcs.GetObj(L, 1) as UIDragObject;
            if (component == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            component.CancelSpring();
            return 0;
        }

        /// <summary>
        /// Works from the userdata address instead of Funcs.GetObj. It pushes true when objs has no
        /// entry for the address of argument 1, and otherwise pushes whether the stored reference
        /// compares equal to null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L) {
            IntPtr ptr;
            // lua_touserdata gives a zero pointer for a value that is not userdata, so such an
            // argument is found only if key 0 is in objs.
            ptr = LuaDLL.lua_touserdata(L, 1);
            UIDragObject component = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2)) {
                // The direct cast requires the stored object to be a UIDragObject or null.
                component = (UIDragObject) obj2;
                LuaDLL.lua_pushboolean(L, component == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the callback table T, with each callback under its own name and unbind mapped to
        /// LuaStatic.removeGameObjectFrameCache. It stores T as global mtUIDragObject and stores a
        /// second table P, whose __index is T, as mtpUIDragObject. Any table that has P as its
        /// metatable then finds these callbacks by name.
        /// </summary>
        public static void Register(IntPtr L) {
            // Stack becomes [T]. Each pushstdcallcfunction and setfield pair below pushes one
            // callback, then pops it into T at index -2.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_dragMovement));
            LuaDLL.lua_setfield(L, -2, "get_dragMovement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_dragMovement));
            LuaDLL.lua_setfield(L, -2, "set_dragMovement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_target));
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_target));
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_scrollMomentum));
            LuaDLL.lua_setfield(L, -2, "get_scrollMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_scrollMomentum));
            LuaDLL.lua_setfield(L, -2, "set_scrollMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_restrictWithinPanel));
            LuaDLL.lua_setfield(L, -2, "get_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_restrictWithinPanel));
            LuaDLL.lua_setfield(L, -2, "set_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_contentRect));
            LuaDLL.lua_setfield(L, -2, "get_contentRect");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_contentRect));
            LuaDLL.lua_setfield(L, -2, "set_contentRect");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_dragEffect));
            LuaDLL.lua_setfield(L, -2, "get_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_dragEffect));
            LuaDLL.lua_setfield(L, -2, "set_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_momentumAmount));
            LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_momentumAmount));
            LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(CancelMovement));
            LuaDLL.lua_setfield(L, -2, "CancelMovement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(CancelSpring));
            LuaDLL.lua_setfield(L, -2, "CancelSpring");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates T so that setglobal pops the copy and leaves T on the stack for the
            // __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIDragObject");
            LuaDLL.lua_newtable(L);
            // Stack is [T, P]. Pushing T again lets setfield store P.__index = T and leaves [T, P]
            // before setglobal pops P.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIDragObject");
            // Pops T, which returns the stack to its depth on entry.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs the globals mtUIDragObject (from Register), mtpMonoBehaviour and createcstable to
        /// exist. It makes mtpMonoBehaviour the metatable of T, so names missing from T are looked
        /// up through it, then builds the UIDragObject global.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIDragObject");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Pops mtpMonoBehaviour into T's metatable. If that global is nil, T is left with no
            // metatable.
            LuaDLL.lua_setmetatable(L, -2);
            // New table N holds the class name and GameObjectGC as its __gc handler, and becomes
            // the UIDragObject global.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIDragObject");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Stack is [T, N, C, createcstable]. As the stack grows by one each time, each
            // pushvalue -4 reaches the next slot up, pushing T, then N, then C.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(T, N, C) and keeps no results, leaving [T, N, C].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // C becomes N's metatable and is popped. N is then stored as global UIDragObject and T
            // is popped, which restores the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIDragObject");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
