/*
 * Exposes a PropertyBinding's source, target, direction, update condition and edit-mode flag, and
 * its UpdateTarget method, to Lua as static C callbacks. Each instance callback resolves the C#
 * object in Lua stack slot 1 and raises a Lua error when that slot is not a PropertyBinding.
 * Otherwise a getter pushes one result and returns 1, and a setter reads the new value from slot 2
 * and returns 0. Register builds the method table and publishes it as mtPropertyBinding and as the
 * __index of mtpPropertyBinding. SetMtLink reads those globals, so it must run after Register and
 * after mtpMonoBehaviour exists.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaPropertyBinding
    {

        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by a userdata pointer converted to
        /// long; get_isnil looks objects up here directly instead of going through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_source(IntPtr L)
        {
            // The `as` cast turns an object of another type, or a null from Funcs.GetObj, into
            // null, so both take the error branch below; every instance callback in this class
            // starts with this same guard.
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null source is still pushed, with an empty type name, so the getter always leaves
            // exactly one value for its return 1.
            if (pbinding.source == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                // The type name is the fixed string "PropertyReference", matching the global that
                // LuaPropertyReference.SetMtLink publishes, rather than the runtime class name.
                LuaStatic.addGameObject2Lua(L, pbinding.source, "PropertyReference");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_source(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua nil clears the source; any other value must resolve to a PropertyReference,
            // because the hard cast throws InvalidCastException for other types.
            if (!LuaDLL.lua_isnil(L, 2)) {
                pbinding.source = (PropertyReference) Funcs.GetObj(L, 2);
            }
            else {
                pbinding.source = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_target(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Mirrors get_source for the target field, with the same null handling and fixed
            // "PropertyReference" type name.
            if (pbinding.target == null) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, pbinding.target, "PropertyReference");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_target(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same rule as set_source: nil clears the target, and anything else must be a
            // PropertyReference or the cast throws.
            if (!LuaDLL.lua_isnil(L, 2)) {
                pbinding.target = (PropertyReference) Funcs.GetObj(L, 2);
            }
            else {
                pbinding.target = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_direction(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum is pushed as its underlying integer, so scripts compare against numbers,
            // not member names.
            LuaDLL.lua_pushinteger(L, (int) pbinding.direction);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_direction(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No range check: any integer, e.g. 7, is stored as Direction 7 even if no member has
            // that value; a non-number reads as 0 under the usual lua_tointeger rules.
            pbinding.direction = (PropertyBinding.Direction) ((int) LuaDLL.lua_tointeger(L, 2));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_update(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) pbinding.update);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_update(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same unchecked integer-to-enum conversion as set_direction, here for
            // UpdateCondition.
            pbinding.update = (PropertyBinding.UpdateCondition) ((int) LuaDLL.lua_tointeger(L, 2));
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_editMode(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, pbinding.editMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_editMode(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies: only nil and false give false, so passing 0 turns edit mode
            // on.
            pbinding.editMode = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdateTarget(IntPtr L)
        {
            PropertyBinding pbinding = Funcs.GetObj(L, 1) as PropertyBinding;
            if (pbinding == null) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Forwards to the instance method with no arguments; nothing is pushed, hence return
            // 0.
            pbinding.UpdateTarget();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reads the raw userdata pointer instead of calling Funcs.GetObj, so an unknown object
            // gives true rather than raising the nullobj error.
            IntPtr pUserData = LuaDLL.lua_touserdata(L, 1);
            PropertyBinding pbinding = null;
            object data = null;
            if (objs.TryGetValue(pUserData.ToInt64(), out data)) {
                pbinding = (PropertyBinding) data;
                // True also when the dictionary still holds an entry whose value compares equal to
                // null.
                LuaDLL.lua_pushboolean(L, pbinding == null);
            }
            else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Method table T is built, copied and stored as mtPropertyBinding, then a proxy table
            // P with P.__index = T becomes mtpPropertyBinding, and the final pop removes T,
            // leaving the stack as it was.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_source);
            LuaDLL.lua_setfield(L, -2, "get_source");
            LuaDLL.lua_pushstdcallcfunction(L, set_source);
            LuaDLL.lua_setfield(L, -2, "set_source");
            LuaDLL.lua_pushstdcallcfunction(L, get_target);
            LuaDLL.lua_setfield(L, -2, "get_target");
            LuaDLL.lua_pushstdcallcfunction(L, set_target);
            LuaDLL.lua_setfield(L, -2, "set_target");
            LuaDLL.lua_pushstdcallcfunction(L, get_direction);
            LuaDLL.lua_setfield(L, -2, "get_direction");
            LuaDLL.lua_pushstdcallcfunction(L, set_direction);
            LuaDLL.lua_setfield(L, -2, "set_direction");
            LuaDLL.lua_pushstdcallcfunction(L, get_update);
            LuaDLL.lua_setfield(L, -2, "get_update");
            LuaDLL.lua_pushstdcallcfunction(L, set_update);
            LuaDLL.lua_setfield(L, -2, "set_update");
            LuaDLL.lua_pushstdcallcfunction(L, get_editMode);
            LuaDLL.lua_setfield(L, -2, "get_editMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_editMode);
            LuaDLL.lua_setfield(L, -2, "set_editMode");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateTarget);
            LuaDLL.lua_setfield(L, -2, "UpdateTarget");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is not a PropertyBinding member; it maps to
            // LuaStatic.removeGameObjectFrameCache, the same handler LuaPropertyReference
            // registers.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtPropertyBinding");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpPropertyBinding");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtPropertyBinding");
            // Making mtpMonoBehaviour the metatable of mtPropertyBinding sends lookups of keys
            // missing here to whatever __index mtpMonoBehaviour supplies; if that global is still
            // nil, no parent is linked.
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "PropertyBinding");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // With the stack at mtPropertyBinding, M (holding name and __gc), N and createcstable,
            // each pushvalue(L, -4) reaches one slot further up, so the call receives
            // mtPropertyBinding, M and N in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // After the call pops its function and arguments, N becomes M's metatable and M is
            // published as the global PropertyBinding; the last pop drops mtPropertyBinding.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "PropertyBinding");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
