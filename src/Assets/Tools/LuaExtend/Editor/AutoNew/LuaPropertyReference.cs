/*
 * Exposes PropertyReference to Lua through instance callbacks for its target component, property
 * name, validity and enabled flags, and its Set, Clear, Reset and Get methods, plus two static
 * Convert overloads. Instance callbacks resolve the object in stack slot 1 and raise a Lua error
 * when it is not a PropertyReference. The Convert callbacks take no instance and read their
 * arguments from slots 1 and 2. C# overloads get distinct Lua keys (Set and Set_2, Convert and
 * Convert_2) because one table field holds one function. Register creates the mtPropertyReference
 * method table and its mtpPropertyReference proxy; SetMtLink then publishes the global
 * PropertyReference and, unlike the PropertyBinding wrapper, links no parent metatable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using UnityEngine;

    public class LuaPropertyReference
    {

        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            // The `as` cast makes a wrong-typed object null, so the shared guard below raises
            // "nullobj call" instead of throwing in C#; every instance callback here uses the same
            // guard.
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (pReference.target == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                // The component is pushed under the fixed type name "Component", not its concrete
                // class name.
                LuaStatic.addGameObject2Lua(L, pReference.target, "Component");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                // Nil clears the target; any other value must be a Component, because the hard
                // cast throws for other objects.
                pReference.target = (Component) Funcs.GetObj(L, 2);
            }
            else {
                pReference.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_name(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, pReference.name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_name(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Whatever lua_tostring returns is stored unchecked; a number in slot 2, e.g. 3, is
            // stored as the text "3" under Lua's usual number-to-string coercion.
            pReference.name = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isValid(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // isValid and isEnabled are read-only from Lua: Register adds no setter for either.
            LuaDLL.lua_pushboolean(L, pReference.isValid);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isEnabled(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, pReference.isEnabled);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetPropertyType(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 is optional: a string there overrides the type name handed to
            // addGameObject2Lua along with the Type object.
            Type data = pReference.GetPropertyType();
            string name = (data == null) ? string.Empty : data.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2)) {
                name = LuaDLL.lua_tostring(L, 2);
            }
            // A null Type is still pushed, with an empty name, so the caller always gets one
            // value.
            if (data == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, data, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Set(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 is the new target component (nil gives null) and slot 3 the property name;
            // both go to the two-argument Set in a single call.
            Component target = null;
            if (!LuaDLL.lua_isnil(L, 2)) {
                target = (Component) Funcs.GetObj(L, 2);
            }
            else {
                target = null;
            }
            String propertyName = null;
            propertyName = LuaDLL.lua_tostring(L, 3);
            pReference.Set(target, propertyName);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Clear(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Clear and Reset both forward with no arguments and push nothing, so Lua sees no
            // result.
            pReference.Clear();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reset(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            pReference.Reset();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Get(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            object data = pReference.Get();
            // The default name is the runtime class of the returned value, e.g. a boxed float
            // yields "Single"; a string in slot 2, or a number since lua_isstring accepts numbers,
            // overrides it, so Get(ref, 5) uses the name "5".
            string name = (data == null) ? string.Empty : data.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2)) {
                name = LuaDLL.lua_tostring(L, 2);
            }
            // A null value is pushed with an empty name, keeping the one-result contract.
            if (data == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, data, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Set_2(IntPtr L)
        {
            PropertyReference pReference = Funcs.GetObj(L, 1) as PropertyReference;
            if (pReference == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 may hold any object or nil; it is passed untyped to the one-argument Set,
            // whose bool result goes back to Lua.
            object obj1 = null;
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj1 = Funcs.GetObj(L, 2);
            }
            else {
                obj1 = null;
            }
            bool ret = pReference.Set(obj1);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Convert(IntPtr L)
        {
            // Static: no PropertyReference is read, so there is no nullobj guard; slots 1 and 2
            // must each be nil or a Type, since the hard casts throw otherwise.
            Type sourceType = null;
            if (!LuaDLL.lua_isnil(L, 1)) {
                sourceType = (Type) Funcs.GetObj(L, 1);
            }
            else {
                sourceType = null;
            }
            Type targetType = null;
            if (!LuaDLL.lua_isnil(L, 2)) {
                targetType = (Type) Funcs.GetObj(L, 2);
            }
            else {
                targetType = null;
            }
            // Calls the Type, Type overload of PropertyReference.Convert, with nil arguments
            // arriving as nulls, and pushes its result as a Lua boolean.
            bool ret = PropertyReference.Convert(sourceType, targetType);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Convert_2(IntPtr L)
        {
            // Same as Convert, except that slot 1 is taken as any object, which selects the
            // object, Type overload of PropertyReference.Convert.
            object source = null;
            if (!LuaDLL.lua_isnil(L, 1)) {
                source = Funcs.GetObj(L, 1);
            }
            else {
                source = null;
            }
            Type targetType = null;
            if (!LuaDLL.lua_isnil(L, 2)) {
                targetType = (Type) Funcs.GetObj(L, 2);
            }
            else {
                targetType = null;
            }
            bool ret = PropertyReference.Convert(source, targetType);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Builds method table T with fourteen callbacks plus unbind, stores T as
            // mtPropertyReference, then creates proxy P with P.__index = T as
            // mtpPropertyReference; the final pop leaves the stack unchanged overall.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_name);
            LuaDLL.lua_setfield(L, -2, "get_name");
            LuaDLL.lua_pushstdcallcfunction(L, set_name);
            LuaDLL.lua_setfield(L, -2, "set_name");
            LuaDLL.lua_pushstdcallcfunction(L, get_isValid);
            LuaDLL.lua_setfield(L, -2, "get_isValid");
            LuaDLL.lua_pushstdcallcfunction(L, get_isEnabled);
            LuaDLL.lua_setfield(L, -2, "get_isEnabled");
            LuaDLL.lua_pushstdcallcfunction(L, GetPropertyType);
            LuaDLL.lua_setfield(L, -2, "GetPropertyType");
            LuaDLL.lua_pushstdcallcfunction(L, Set);
            LuaDLL.lua_setfield(L, -2, "Set");
            LuaDLL.lua_pushstdcallcfunction(L, Clear);
            LuaDLL.lua_setfield(L, -2, "Clear");
            LuaDLL.lua_pushstdcallcfunction(L, Reset);
            LuaDLL.lua_setfield(L, -2, "Reset");
            LuaDLL.lua_pushstdcallcfunction(L, Get);
            LuaDLL.lua_setfield(L, -2, "Get");
            LuaDLL.lua_pushstdcallcfunction(L, Set_2);
            LuaDLL.lua_setfield(L, -2, "Set_2");
            LuaDLL.lua_pushstdcallcfunction(L, Convert);
            LuaDLL.lua_setfield(L, -2, "Convert");
            LuaDLL.lua_pushstdcallcfunction(L, Convert_2);
            LuaDLL.lua_setfield(L, -2, "Convert_2");
            // unbind maps to LuaStatic.removeGameObjectFrameCache, the same handler the
            // PropertyBinding wrapper registers.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtPropertyReference");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpPropertyReference");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // Must run after Register, which creates mtPropertyReference; unlike
            // LuaPropertyBinding.SetMtLink, no metatable is set on it here.
            LuaDLL.lua_getglobal(L, "mtPropertyReference");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "PropertyReference");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack holds mtPropertyReference, M (name and __gc), N and createcstable; each
            // pushvalue(L, -4) copies one of the first three in order, so the function receives
            // (mtPropertyReference, M, N).
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // N becomes M's metatable, M is published as the global PropertyReference, and the
            // last pop removes mtPropertyReference.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "PropertyReference");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
