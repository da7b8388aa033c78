/*
 * Exposes the fields of a UIBoundsAnchor component to Lua as static native callbacks. Every
 * accessor takes the component from stack slot 1 and raises a Lua error with a traceback when that
 * slot does not resolve to a UIBoundsAnchor; setters read the new value from slot 2. Enums cross
 * as integers, Vector2 values go through the LuaStatic helpers, and object fields are wrapped with
 * a type name. Register builds the function table and publishes it as globals. SetMtLink must run
 * afterwards, once mtpMonoBehaviour exists, to chain that table to its parent and create the
 * UIBoundsAnchor global.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaUIBoundsAnchor
    {
        /// <summary>
        /// Holds the dictionary LuaStatic.objs refers to when this class is initialized, so
        /// get_isnil sees entries added elsewhere; keys are userdata addresses widened to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute lets Mono/IL2CPP ahead-of-time builds hand this static method to native
        /// Lua as a C function pointer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uiCamera(IntPtr L)
        {
            // The "as" cast yields null both when no object is found and when slot 1 holds some
            // other type, so both cases take the error path below.
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                // A traceback is recorded first so that the error raised next carries the "nullobj
                // call" context.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // For a Unity object this comparison also succeeds when the camera has been destroyed,
            // so Lua receives an empty value rather than a dead reference.
            if (obj.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            // The type name passed with the object tells the wrapper which Lua type to present,
            // here Camera.
            LuaStatic.addGameObject2Lua(L, obj.uiCamera, "Camera");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uiCamera(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Passing nil clears the field. Any other value goes through a direct cast, which
            // throws InvalidCastException if slot 2 holds something that is not a Camera.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                anchor.uiCamera = (Camera) Funcs.GetObj(L, 2);
            }
            else
            {
                anchor.uiCamera = null;
            }
            // Returns zero because a setter leaves no results on the Lua stack.
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_container(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.container == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            // The container is handed over with the type name "GameObject", so Lua receives it as
            // a GameObject wrapper.
            LuaStatic.addGameObject2Lua(L, obj.container, "GameObject");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_container(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // As with uiCamera, a non-nil value that is not a GameObject makes this cast
                // throw.
                anchor.container = (GameObject) Funcs.GetObj(L, 2);
            }
            else
            {
                anchor.container = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_side(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum is pushed as its underlying integer, so Lua scripts compare sides by number
            // and not by name.
            LuaDLL.lua_pushinteger(L, (int) obj.side);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_side(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // In standard Lua, lua_tointeger gives 0 for a value that is not a number. There is no
            // range check, so for example 7 is stored as an undefined Side value.
            anchor.side = (UIBoundsAnchor.Side) ((int) LuaDLL.lua_tointeger(L, 2));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_boundsPivot(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The pivot enum is also pushed as a plain integer.
            LuaDLL.lua_pushinteger(L, (int) obj.boundsPivot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_boundsPivot(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // As in set_side, any integer is accepted as a Pivot without validation.
            anchor.boundsPivot = (UIWidget.Pivot) ((int) LuaDLL.lua_tointeger(L, 2));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_runOnlyOnce(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushed as a Lua boolean, not as a number.
            LuaDLL.lua_pushboolean(L, obj.runOnlyOnce);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_runOnlyOnce(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false give false, so the number 0 sets
            // runOnlyOnce to true.
            anchor.runOnlyOnce = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_relativeOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The WriteVector2ToLua helper encodes the offset for Lua, and the function reports
            // one result.
            LuaStatic.WriteVector2ToLua(L, obj.relativeOffset);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_relativeOffset(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector2 local = new Vector2();
            // The helper returns an object, and the unboxing cast requires it to be a boxed
            // Vector2.
            local = (Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            anchor.relativeOffset = local;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pixelOffset(IntPtr L)
        {
            UIBoundsAnchor obj = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Encoded the same way as relativeOffset.
            LuaStatic.WriteVector2ToLua(L, obj.pixelOffset);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pixelOffset(IntPtr L)
        {
            UIBoundsAnchor anchor = Funcs.GetObj(L, 1) as UIBoundsAnchor;
            if (anchor == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector2 local = new Vector2();
            local = (Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            anchor.pixelOffset = local;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            object obj2;
            // Unlike the accessors, this skips Funcs.GetObj and looks up the raw userdata address,
            // so it works even when the wrapped object is gone.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIBoundsAnchor anchor = null;
            // A missing key and a key that maps to null both report true, so only a live mapped
            // entry yields false; an entry of another type would make the cast throw.
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                anchor = (UIBoundsAnchor) obj2;
                LuaDLL.lua_pushboolean(L, anchor == null);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, true);
            return 1;
        }

        /// <summary>
        /// Builds the method table T. Each push/setfield pair stores one function in T, which stays
        /// at index -2 below the pushed function.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_uiCamera));
            LuaDLL.lua_setfield(L, -2, "get_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_uiCamera));
            LuaDLL.lua_setfield(L, -2, "set_uiCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_container));
            LuaDLL.lua_setfield(L, -2, "get_container");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_container));
            LuaDLL.lua_setfield(L, -2, "set_container");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_side));
            LuaDLL.lua_setfield(L, -2, "get_side");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_side));
            LuaDLL.lua_setfield(L, -2, "set_side");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_boundsPivot));
            LuaDLL.lua_setfield(L, -2, "get_boundsPivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_boundsPivot));
            LuaDLL.lua_setfield(L, -2, "set_boundsPivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_runOnlyOnce));
            LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_relativeOffset));
            LuaDLL.lua_setfield(L, -2, "get_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_relativeOffset));
            LuaDLL.lua_setfield(L, -2, "set_relativeOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pixelOffset));
            LuaDLL.lua_setfield(L, -2, "get_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pixelOffset));
            LuaDLL.lua_setfield(L, -2, "set_pixelOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind reuses the shared LuaStatic cache-removal routine, not a function specific to
            // this type.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy of T is pushed because setglobal pops its value, and T is still needed as
            // __index below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIBoundsAnchor");
            // Creates proxy table P with P.__index = T. P becomes mtpUIBoundsAnchor, so a derived
            // type can use it as its metatable and inherit these accessors. The final pop removes
            // T and leaves the stack as it was on entry.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIBoundsAnchor");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Relies on Register having set mtUIBoundsAnchor and on mtpMonoBehaviour already existing,
        /// so calls the class does not define fall through to the MonoBehaviour accessors.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIBoundsAnchor");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Pops the parent proxy and makes it T's metatable, leaving only T on the stack.
            LuaDLL.lua_setmetatable(L, -2);
            // Builds the type table N, which holds the name and a __gc hook so the wrapped object
            // is released when Lua collects it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIBoundsAnchor");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack is now T, N, S, createcstable. Each pushvalue at -4 reaches one slot further
            // down as the stack grows, so the three pushes copy T, N and S in that order as the
            // call's arguments.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(T, N, S) in protected mode, discarding its results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // S becomes N's metatable, and N is published as the global UIBoundsAnchor. The final
            // pop removes T, so the stack ends where it started.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIBoundsAnchor");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
