/*
 * Binds the keyCode, modifier and action fields of a UIKeyBinding to Lua as get_/set_ callbacks
 * that pass each enum as its integer value, in the same layout as the UIJoystick binding. Register
 * publishes the callbacks as global mtUIKeyBinding with a wrapping mtpUIKeyBinding. SetMtLink runs
 * afterwards; it chains that table to mtpMonoBehaviour and creates the global UIKeyBinding class
 * table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface {
    public class LuaUIKeyBinding {
        public LuaUIKeyBinding() { }
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, read by get_isnil.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_keyCode(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross to Lua as plain integers, so Lua code must use the numeric values of
            // UnityEngine.KeyCode, UIKeyBinding.Modifier and UIKeyBinding.Action.
            LuaDLL.lua_pushinteger(L, (int)obj.keyCode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_keyCode(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to KeyCode. C# does not check enum ranges, so an
            // undefined number is stored as is, and a non-numeric argument becomes 0 through
            // lua_tointeger.
            obj.keyCode = (UnityEngine.KeyCode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_modifier(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.modifier);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_modifier(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same unchecked integer-to-enum cast as keyCode, here for Modifier; set_action does
            // the same for Action.
            obj.modifier = (UIKeyBinding.Modifier)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_action(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.action);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_action(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIKeyBinding;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.action = (UIKeyBinding.Action)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes true when the userdata at argument 1 has no entry in objs or maps to null. Unlike
        /// the accessors, it raises no error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(System.IntPtr L) {
            var ptr = LuaDLL.lua_touserdata(L, 1);
            object tmpObj = null;
            UIKeyBinding obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out tmpObj)) {
                obj = (UIKeyBinding)tmpObj;
                LuaDLL.lua_pushboolean(L, null == obj);
            }
            else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Same layout as the UIJoystick binding: the accessor table becomes global mtUIKeyBinding,
        /// and mtpUIKeyBinding is a new table whose __index is that accessor table.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_keyCode);
            LuaDLL.lua_setfield(L, -2, "get_keyCode");
            LuaDLL.lua_pushstdcallcfunction(L, set_keyCode);
            LuaDLL.lua_setfield(L, -2, "set_keyCode");
            LuaDLL.lua_pushstdcallcfunction(L, get_modifier);
            LuaDLL.lua_setfield(L, -2, "get_modifier");
            LuaDLL.lua_pushstdcallcfunction(L, set_modifier);
            LuaDLL.lua_setfield(L, -2, "set_modifier");
            LuaDLL.lua_pushstdcallcfunction(L, get_action);
            LuaDLL.lua_setfield(L, -2, "get_action");
            LuaDLL.lua_pushstdcallcfunction(L, set_action);
            LuaDLL.lua_setfield(L, -2, "set_action");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIKeyBinding");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIKeyBinding");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must follow Register and the creation of mtpMonoBehaviour. It passes mtUIKeyBinding, the
        /// class table and an empty table to createcstable, sets that empty table as the class
        /// table's metatable, and publishes the class table as global UIKeyBinding.
        /// </summary>
        public static void SetMtLink(System.IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIKeyBinding");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIKeyBinding");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIKeyBinding");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
