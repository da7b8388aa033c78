/*
 * Binds the fields of a UIJoystick component to Lua as static C callbacks that each read or write
 * one field, taking the target object as argument 1 and, for setters, the new value as argument 2.
 * Getters push one result and return 1; setters return 0. Every get_/set_ accessor raises a Lua
 * error when argument 1 does not resolve to a UIJoystick. Register collects the callbacks, plus
 * get_isnil and unbind, into a table published as global mtUIJoystick and wraps it as the __index
 * of global mtpUIJoystick. SetMtLink must run afterwards: it chains mtUIJoystick to
 * mtpMonoBehaviour and builds the global UIJoystick class table through the Lua function
 * createcstable.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface {
    public class LuaUIJoystick {
        public LuaUIJoystick() { }
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, keyed by the Int64 value of a
        /// userdata pointer; get_isnil reads it directly instead of going through Funcs.GetObj.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        /// <summary>
        /// Every object-valued getter here follows this pattern. The field is pushed through
        /// LuaStatic.addGameObject2Lua with the Lua type name to wrap it under ("Transform" here),
        /// or with a null object and an empty name when the field is null, and one result is
        /// reported.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_handle(IntPtr L) {
            // Argument 1 is the Lua-side handle. If it does not resolve to a UIJoystick (the as
            // cast yields null for other types), a traceback tagged "nullobj call" is raised as a
            // Lua error and no field is touched.
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Transform is a UnityEngine.Object, whose overloaded == also reports a destroyed
            // component as null, so a destroyed handle is pushed the same way as an unassigned
            // one.
            if (null == obj.handle) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, obj.handle, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// Setters take the new value at argument 2 and push nothing, hence they return 0. A Lua
        /// nil clears the field; any other value is unwrapped by Funcs.GetObj and cast.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_handle(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                // The direct cast throws InvalidCastException if argument 2 resolves to something
                // other than a Transform, rather than storing null.
                obj.handle = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else {
                obj.handle = null;
            }
            return 0;
        }

        /// <summary>
        /// Same shape as get_handle, for the dir Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dir(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (null == obj.dir) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, obj.dir, "Transform");
            }
            return 1;
        }

        /// <summary>
        /// Same nil-clears rule as set_handle, for dir.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dir(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.dir = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else {
                obj.dir = null;
            }
            return 0;
        }

        /// <summary>
        /// radius is pushed as a Lua number; set_radius reads it back as a double and narrows it to
        /// float.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_radius(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.radius);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_radius(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Under the Lua C API, lua_tonumber yields 0 for a value that is neither a number nor
            // a numeric string, so a wrong argument type sets radius to 0 without an error. For
            // example, passing "2.5" stores 2.5f, while passing a table stores 0.
            obj.radius = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_userInitTouchPos(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Vector3 values cross the boundary through LuaStatic's
            // WriteVector3ToLua/ReadVector3FromLua pair, so their Lua shape is whatever those
            // helpers define; the same holds for LastJoyStickValue and JoyStickValue.
            LuaStatic.WriteVector3ToLua(L, obj.userInitTouchPos);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_userInitTouchPos(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var val = default(UnityEngine.Vector3);
            val = LuaStatic.ReadVector3FromLua(L, 2);
            obj.userInitTouchPos = val;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_boxCollider(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Wrapped under the type name "BoxCollider" so Lua sees it as a collider rather than a
            // Transform.
            if (null == obj.boxCollider) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, obj.boxCollider, "BoxCollider");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_boxCollider(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.boxCollider = (UnityEngine.BoxCollider)Funcs.GetObj(L, 2);
            }
            else {
                obj.boxCollider = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fadeOutDelay(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.fadeOutDelay);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fadeOutDelay(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same number conversion as set_radius: a non-numeric argument stores 0.
            obj.fadeOutDelay = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns a new Lua table on each call, holding the widgets at keys 1..n in array order;
        /// changing that table does not change the component's array.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_widgetsToFade(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int cou = 0;
            LuaDLL.lua_newtable(L);
            // widgetsToFade must be non-null here, since foreach over a null array throws
            // NullReferenceException.
            foreach (var elem in obj.widgetsToFade) {
                if (null == elem) {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else {
                    LuaStatic.addGameObject2Lua(L, elem, "UIWidget");
                }
                // The stack holds the table at -1 before each element. After the value and then
                // the key are pushed, it reads table, value, key; lua_insert(-2) reorders this to
                // table, key, value, and lua_settable(-3) stores table[key] = value and pops both.
                // For example, three widgets get keys 1, 2 and 3. A null element still uses up its
                // key, so later widgets keep their original positions.
                cou++;
                LuaDLL.lua_pushnumber(L, cou);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Rebuilds the whole widgetsToFade array from a Lua sequence at argument 2; an empty table
        /// yields an empty array.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_widgetsToFade(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var list = new System.Collections.Generic.List<UIWidget>();
            // count is the table length that lua_objlen reports, so only keys 1..count are read.
            // Each read indexes the table at -2 after pushing the key, which assumes argument 2 is
            // the top of the stack, i.e. that the call passes exactly two arguments.
            var count = LuaDLL.lua_objlen(L, 2);
            for (var i = 0;i < count;i++) {
                UIWidget elem = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil slot becomes a null entry; any other value must unwrap to a UIWidget or
                // the cast throws.
                if (!LuaDLL.lua_isnil(L, -1)) {
                    elem = (UIWidget)Funcs.GetObj(L, -1);
                }
                else {
                    elem = null;
                }
                list.Add(elem);
                // Pops the fetched value so the table is back at -1 for the next key.
                LuaDLL.lua_pop(L, 1);
            }
            // The field gets a freshly built array. For example, the Lua table {w1, w2} gives
            // count 2, reads keys 1 and 2, and stores [w1, w2].
            obj.widgetsToFade = list.ToArray();
            return 0;
        }

        /// <summary>
        /// JoyStickHandle and JoyStickbase follow the same Transform getter/setter rules as handle
        /// and dir.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_JoyStickHandle(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (null == obj.JoyStickHandle) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, obj.JoyStickHandle, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_JoyStickHandle(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.JoyStickHandle = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else {
                obj.JoyStickHandle = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_JoyStickbase(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (null == obj.JoyStickbase) {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else {
                LuaStatic.addGameObject2Lua(L, obj.JoyStickbase, "Transform");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_JoyStickbase(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2)) {
                obj.JoyStickbase = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else {
                obj.JoyStickbase = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_LastJoyStickValue(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, obj.LastJoyStickValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_LastJoyStickValue(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var val = default(UnityEngine.Vector3);
            val = LuaStatic.ReadVector3FromLua(L, 2);
            obj.LastJoyStickValue = val;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_JoyStickValue(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector3ToLua(L, obj.JoyStickValue);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_JoyStickValue(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            var val = default(UnityEngine.Vector3);
            val = LuaStatic.ReadVector3FromLua(L, 2);
            obj.JoyStickValue = val;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_IsPressed(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.IsPressed);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_IsPressed(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean treats only nil and false as false. So 0 or "" set IsPressed to true,
            // while nil, false or an absent argument set it to false.
            obj.IsPressed = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_torpedoOptMode(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.torpedoOptMode);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_torpedoOptMode(IntPtr L) {
            var obj = Funcs.GetObj(L, 1) as UIJoystick;
            if (null == obj) {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger returns 0 for a non-numeric argument, so torpedoOptMode falls back to
            // 0 rather than raising an error.
            obj.torpedoOptMode = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Reports whether argument 1 no longer maps to a live object. It reads the raw userdata
        /// pointer, looks it up in objs, and pushes true when there is no entry or the stored
        /// object is null. It raises no error, so Lua can probe a handle before calling accessors
        /// that would.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L) {
            var ptr = LuaDLL.lua_touserdata(L, 1);
            object tmpObj = null;
            UIJoystick obj = null;
            // The cast to UIJoystick throws if the entry holds an object of another type.
            if (objs.TryGetValue(ptr.ToInt64(), out tmpObj)) {
                obj = (UIJoystick)tmpObj;
                LuaDLL.lua_pushboolean(L, null == obj);
            }
            else {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the accessor table on a balanced stack. Each
        /// lua_pushstdcallcfunction/lua_setfield pair stores one callback under its own name and
        /// pops it, leaving only the table on top.
        /// </summary>
        public static void Register(IntPtr L) {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_handle);
            LuaDLL.lua_setfield(L, -2, "get_handle");
            LuaDLL.lua_pushstdcallcfunction(L, set_handle);
            LuaDLL.lua_setfield(L, -2, "set_handle");
            LuaDLL.lua_pushstdcallcfunction(L, get_dir);
            LuaDLL.lua_setfield(L, -2, "get_dir");
            LuaDLL.lua_pushstdcallcfunction(L, set_dir);
            LuaDLL.lua_setfield(L, -2, "set_dir");
            LuaDLL.lua_pushstdcallcfunction(L, get_radius);
            LuaDLL.lua_setfield(L, -2, "get_radius");
            LuaDLL.lua_pushstdcallcfunction(L, set_radius);
            LuaDLL.lua_setfield(L, -2, "set_radius");
            LuaDLL.lua_pushstdcallcfunction(L, get_userInitTouchPos);
            LuaDLL.lua_setfield(L, -2, "get_userInitTouchPos");
            LuaDLL.lua_pushstdcallcfunction(L, set_userInitTouchPos);
            LuaDLL.lua_setfield(L, -2, "set_userInitTouchPos");
            LuaDLL.lua_pushstdcallcfunction(L, get_boxCollider);
            LuaDLL.lua_setfield(L, -2, "get_boxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, set_boxCollider);
            LuaDLL.lua_setfield(L, -2, "set_boxCollider");
            LuaDLL.lua_pushstdcallcfunction(L, get_fadeOutDelay);
            LuaDLL.lua_setfield(L, -2, "get_fadeOutDelay");
            LuaDLL.lua_pushstdcallcfunction(L, set_fadeOutDelay);
            LuaDLL.lua_setfield(L, -2, "set_fadeOutDelay");
            LuaDLL.lua_pushstdcallcfunction(L, get_widgetsToFade);
            LuaDLL.lua_setfield(L, -2, "get_widgetsToFade");
            LuaDLL.lua_pushstdcallcfunction(L, set_widgetsToFade);
            LuaDLL.lua_setfield(L, -2, "set_widgetsToFade");
            LuaDLL.lua_pushstdcallcfunction(L, get_JoyStickHandle);
            LuaDLL.lua_setfield(L, -2, "get_JoyStickHandle");
            LuaDLL.lua_pushstdcallcfunction(L, set_JoyStickHandle);
            LuaDLL.lua_setfield(L, -2, "set_JoyStickHandle");
            LuaDLL.lua_pushstdcallcfunction(L, get_JoyStickbase);
            LuaDLL.lua_setfield(L, -2, "get_JoyStickbase");
            LuaDLL.lua_pushstdcallcfunction(L, set_JoyStickbase);
            LuaDLL.lua_setfield(L, -2, "set_JoyStickbase");
            LuaDLL.lua_pushstdcallcfunction(L, get_LastJoyStickValue);
            LuaDLL.lua_setfield(L, -2, "get_LastJoyStickValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_LastJoyStickValue);
            LuaDLL.lua_setfield(L, -2, "set_LastJoyStickValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_JoyStickValue);
            LuaDLL.lua_setfield(L, -2, "get_JoyStickValue");
            LuaDLL.lua_pushstdcallcfunction(L, set_JoyStickValue);
            LuaDLL.lua_setfield(L, -2, "set_JoyStickValue");
            LuaDLL.lua_pushstdcallcfunction(L, get_IsPressed);
            LuaDLL.lua_setfield(L, -2, "get_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, set_IsPressed);
            LuaDLL.lua_setfield(L, -2, "set_IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, get_torpedoOptMode);
            LuaDLL.lua_setfield(L, -2, "get_torpedoOptMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_torpedoOptMode);
            LuaDLL.lua_setfield(L, -2, "set_torpedoOptMode");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to LuaStatic.removeGameObjectFrameCache, the same callback the
            // UIKeyBinding binding uses, rather than to a UIJoystick-specific one.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so one copy can be stored as global mtUIJoystick while the
            // original stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIJoystick");
            // Creates mtpUIJoystick with __index pointing at mtUIJoystick, so a value given
            // mtpUIJoystick as its metatable resolves keys such as get_radius from the accessor
            // table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIJoystick");
            // Drops the remaining accessor table, returning the stack to its height on entry.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Requires Register to have run, since it reads global mtUIJoystick, and requires global
        /// mtpMonoBehaviour to exist.
        /// </summary>
        public static void SetMtLink(IntPtr L) {
            LuaDLL.lua_getglobal(L, "mtUIJoystick");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Makes mtpMonoBehaviour the metatable of mtUIJoystick, so keys absent from the
            // UIJoystick accessor table are looked up through mtpMonoBehaviour's __index.
            LuaDLL.lua_setmetatable(L, -2);
            // Class table for the global UIJoystick; it carries the type name under "name" and
            // LuaStatic.GameObjectGC as __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIJoystick");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Calls createcstable(mtUIJoystick, class table, new empty table). Each
            // lua_pushvalue(-4) reaches back past the values already pushed, so the three copies
            // come out in that order. The call's results are discarded.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the table passed third to createcstable the class table's metatable. The class
            // table is then published as global UIJoystick, and the leftover mtUIJoystick is
            // popped.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIJoystick");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
