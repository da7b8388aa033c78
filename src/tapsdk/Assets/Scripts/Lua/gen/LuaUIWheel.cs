/*
 * Exposes the fields and methods of UIWheel to Lua through static C callbacks that each take the
 * wheel as argument 1 and report how many values they leave on the Lua stack. Register builds a
 * method table, publishes it as the global mtUIWheel, and also publishes mtpUIWheel, whose __index
 * points at that table. SetMtLink must run after Register and after mtpMonoBehaviour exists: it
 * chains mtUIWheel to the MonoBehaviour methods and creates the global UIWheel. Getters hand Unity
 * objects back through LuaStatic.addGameObject2Lua; setters accept nil to clear a reference field.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaUIWheel
    {
        /// <summary>
        /// Points at the same dictionary as LuaStatic.objs, which maps the address of a Lua
        /// userdata, read as a long, to the managed object it wraps; get_isnil reads it directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_handle(IntPtr L)
        {
            // Every callback here resolves argument 1 through Funcs.GetObj and, when that is not a
            // UIWheel, raises a Lua error carrying a "nullobj call" traceback instead of touching
            // the wheel.
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing handle goes to Lua through the same helper with a null object and an empty
            // type name, so the script sees a null value rather than an error.
            if (wheel.handle == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The type name string tells addGameObject2Lua which wrapper to build; it must
                // match the real component type, as BoxCollider does in get_boxCollider.
                LuaStatic.addGameObject2Lua(L, wheel.handle, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other callbacks, this reads the raw userdata address and looks it up in
            // objs, so it works even after the wrapped object is gone.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIWheel uIWheel = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                uIWheel = (UIWheel)obj2;
                // An entry that exists still yields true when the stored object compares equal to
                // null.
                LuaDLL.lua_pushboolean(L, uIWheel == null);
            }
            else
            {
                // An address with no entry in objs counts as nil, so the result is true.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_boxCollider(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (wheel.boxCollider == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, wheel.boxCollider, "BoxCollider");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_follow(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (wheel.follow == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, wheel.follow, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsPressed(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Returns one boolean; the field is read as is, with no change to the wheel.
            LuaDLL.lua_pushboolean(L, wheel.IsPressed);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_radius(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float field is widened to a Lua number.
            LuaDLL.lua_pushnumber(L, wheel.radius);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_SteeringWheel(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (wheel.SteeringWheel == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, wheel.SteeringWheel, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_userInitTouchPos(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The vector is pushed by LuaStatic.WriteVector3ToLua; set_userInitTouchPos reads it
            // back with the matching ReadVector3FromLua.
            LuaStatic.WriteVector3ToLua(L, wheel.userInitTouchPos);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnPress(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean treats only nil and false as false, so OnPress(w) with no second
            // argument passes false, while OnPress(w, 0) passes true.
            bool isPressed = LuaDLL.lua_toboolean(L, 2);
            wheel.OnPress(isPressed);
            // Returning 0 leaves no results for Lua; each method wrapper below does the same after
            // forwarding the call.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnClick(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            wheel.OnClick();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Disable(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            wheel.Disable();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnDisable(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            wheel.OnDisable();
            return 0;
        }

        public static void Register(IntPtr L)
        {
            // The new table stays at stack index -1 throughout, so every pushed function is stored
            // into it by lua_setfield(L, -2, name), which pops the function.
            LuaDLL.lua_newtable(L);
            // Each get_ and set_ pair is exposed as two plain functions rather than as a property,
            // so Lua code calls w:get_radius() and w:set_radius(v).
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_handle));
            LuaDLL.lua_setfield(L, -2, "get_handle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_handle));
            LuaDLL.lua_setfield(L, -2, "set_handle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_boxCollider));
            LuaDLL.lua_setfield(L, -2, "get_boxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_boxCollider));
            LuaDLL.lua_setfield(L, -2, "set_boxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_SteeringWheel));
            LuaDLL.lua_setfield(L, -2, "get_SteeringWheel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_SteeringWheel));
            LuaDLL.lua_setfield(L, -2, "set_SteeringWheel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_userInitTouchPos));
            LuaDLL.lua_setfield(L, -2, "get_userInitTouchPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_userInitTouchPos));
            LuaDLL.lua_setfield(L, -2, "set_userInitTouchPos");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_radius));
            LuaDLL.lua_setfield(L, -2, "get_radius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_radius));
            LuaDLL.lua_setfield(L, -2, "set_radius");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_IsPressed));
            LuaDLL.lua_setfield(L, -2, "get_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_IsPressed));
            LuaDLL.lua_setfield(L, -2, "set_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_follow));
            LuaDLL.lua_setfield(L, -2, "get_follow");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.set_follow));
            LuaDLL.lua_setfield(L, -2, "set_follow");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.OnPress));
            LuaDLL.lua_setfield(L, -2, "OnPress");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.OnClick));
            LuaDLL.lua_setfield(L, -2, "OnClick");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.Disable));
            LuaDLL.lua_setfield(L, -2, "Disable");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.OnDisable));
            LuaDLL.lua_setfield(L, -2, "OnDisable");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIWheel.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is served by a shared LuaStatic helper, not a UIWheel-specific callback.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The copy is consumed by lua_setglobal, leaving the original table on the stack for
            // the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIWheel");
            // Stack trace: [T] becomes [T, P], then [T, P, T]; setfield makes P.__index = T and
            // leaves [T, P]; setglobal stores P as mtpUIWheel and leaves [T], which the final pop
            // removes, so the stack ends as it started.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIWheel");
            LuaDLL.lua_pop(L, 1);
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_boxCollider(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil clears the reference; any other value is resolved through Funcs.GetObj
            // and cast, so an object of another type throws InvalidCastException at the cast.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                wheel.boxCollider = (BoxCollider)Funcs.GetObj(L, 2);
                return 0;
            }
            wheel.boxCollider = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_follow(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                wheel.follow = (Transform)Funcs.GetObj(L, 2);
                return 0;
            }
            wheel.follow = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_handle(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                wheel.handle = (Transform)Funcs.GetObj(L, 2);
                return 0;
            }
            wheel.handle = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_IsPressed(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same truthiness rule as OnPress: 0 and empty strings set the flag to true; only nil
            // or false clear it.
            wheel.IsPressed = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_radius(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber returns a double, narrowed here to float; a value Lua cannot convert to
            // a number reads as 0.
            wheel.radius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_SteeringWheel(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                wheel.SteeringWheel = (Transform)Funcs.GetObj(L, 2);
                return 0;
            }
            wheel.SteeringWheel = null;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_userInitTouchPos(IntPtr L)
        {
            UIWheel wheel = Funcs.GetObj(L, 1) as UIWheel;
            if (wheel == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3 vector = new Vector3();
            // The value in argument 2 is converted by LuaStatic.ReadVector3FromLua and stored in
            // userInitTouchPos.
            vector = LuaStatic.ReadVector3FromLua(L, 2);
            wheel.userInitTouchPos = vector;
            return 0;
        }

        public static void SetMtLink(IntPtr L)
        {
            // Stack [mtUIWheel, mtpMonoBehaviour]; setmetatable pops the second and makes it the
            // metatable of mtUIWheel, so a name missing from the UIWheel table is then looked up
            // among MonoBehaviour methods.
            LuaDLL.lua_getglobal(L, "mtUIWheel");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This new table N becomes the global UIWheel; it carries the class name and the __gc
            // hook that LuaStatic.GameObjectGC handles.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIWheel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // With [mtUIWheel, N, C, createcstable] on the stack, each pushvalue(-4) copies the
            // next of the three tables in order, because every push shifts the stack by one; the
            // call then receives (mtUIWheel, N, C).
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // The call returns nothing; on success the stack is back to [mtUIWheel, N, C].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops C and makes it the metatable of N, then setglobal stores N as UIWheel and the
            // final pop removes mtUIWheel, leaving the stack empty.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIWheel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
