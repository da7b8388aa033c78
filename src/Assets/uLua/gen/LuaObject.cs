/*
 * Exposes UnityEngine.Object members to Lua as C callbacks, each taking its target from Lua stack
 * slot 1 and pushing any result back onto the stack. Register builds the method table, keeps it as
 * global mtObject and wraps it as the __index of global mtpObject. SetMtLink later reads mtObject
 * back, so it must run after Register. It then publishes a new table as global Object, holding a
 * name and an __gc hook, and runs the Lua function createcstable on it. Clones made by Instantiate
 * and InstantiateEx go back to Lua through LuaStatic.addGameObject2Lua under a metatable name.
 */
namespace LuaInterface
{
    using LuaInterface;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaObject
    {
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, keyed by a userdata's address as Int64.
        /// IsEq reads it directly, so a userdata with no entry raises a Lua error instead of being
        /// treated as null.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Each callback returns how many values it pushed: 1 for getters, 0 for setters. On the
        /// error path, traceback and lua_error come first, and the following return only ends the
        /// method.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_name(IntPtr L)
        {
            // The "as" cast turns non-Object values into null, so a wrong type in slot 1 reports
            // "nullobj call" just as a missing object does. Unity's overloaded == also treats a
            // destroyed object as null here.
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj2.name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_name(IntPtr L)
        {
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The new name comes from slot 2 as read by lua_tostring.
            obj2.name = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_hideFlags(IntPtr L)
        {
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // HideFlags reaches Lua as its integer bitmask. set_hideFlags casts the number back
            // without any range check.
            LuaDLL.lua_pushinteger(L, (int) obj2.hideFlags);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_hideFlags(IntPtr L)
        {
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any integer is accepted; values outside the defined flags still become a HideFlags
            // value.
            obj2.hideFlags = (HideFlags) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetInstanceID(IntPtr L)
        {
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int iD = obj2.GetInstanceID();
            LuaDLL.lua_pushinteger(L, iD);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ToString(IntPtr L)
        {
            UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
            if (obj2 == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string str = obj2.ToString();
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Slot 1 may be nil, in which case null goes to Unity. Otherwise a hard cast is used, not
        /// "as". The delay in seconds comes from slot 2, where lua_tonumber gives 0 when the slot
        /// is absent.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Destroy(IntPtr L)
        {
            UnityEngine.Object obj2;
            float num;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (UnityEngine.Object) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            num = (float) LuaDLL.lua_tonumber(L, 2);
            UnityEngine.Object.Destroy(obj2, num);
            // LuaStatic.RemoveGameObject gets the userdata address right away, even when a
            // positive delay keeps the Unity object alive for a while.
            IntPtr key = LuaDLL.lua_touserdata(L, 1);
            LuaStatic.RemoveGameObject(key);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DestroyImmediate(IntPtr L)
        {
            UnityEngine.Object obj2;
            bool flag;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (UnityEngine.Object) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            // lua_toboolean is false for nil or a missing argument, so destroying assets is off
            // unless Lua passes true. Unlike Destroy, this path does not call
            // LuaStatic.RemoveGameObject.
            flag = LuaDLL.lua_toboolean(L, 2);
            UnityEngine.Object.DestroyImmediate(obj2, flag);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DontDestroyOnLoad(IntPtr L)
        {
            UnityEngine.Object obj2;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (UnityEngine.Object) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            UnityEngine.Object.DontDestroyOnLoad(obj2);
            return 0;
        }

        /// <summary>
        /// The metatable name defaults to the clone's runtime type name, so cloning a GameObject
        /// pushes it under "GameObject". A string in slot 2 overrides this; Lua also counts numbers
        /// as strings here. A null clone is pushed with an empty name.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Instantiate(IntPtr L)
        {
            UnityEngine.Object obj2;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (UnityEngine.Object) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            UnityEngine.Object obj3 = UnityEngine.Object.Instantiate(obj2);
            string metaTable = (obj3 == null) ? string.Empty : obj3.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                metaTable = LuaDLL.lua_tostring(L, 2);
            }
            if (obj3 == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj3, metaTable);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int InstantiateEx(IntPtr L)
        {
            UnityEngine.Object obj2;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                obj2 = (UnityEngine.Object) Funcs.GetObj(L, 1);
            }
            else
            {
                obj2 = null;
            }
            // Position comes from slot 2 through LuaStatic.ReadVector3FromLua. The rotation in
            // slot 3 must be a boxed Quaternion userdata.
            Vector3 position = new Vector3();
            Vector3 vector = new Vector3();
            vector = LuaStatic.ReadVector3FromLua(L, 2);
            position = vector;
            Quaternion rotation = new Quaternion();
            if (!LuaDLL.lua_isnil(L, 3))
            {
                rotation = (Quaternion) Funcs.GetObj(L, 3);
            }
            else
            {
                // new Quaternion() is the all-zero struct (0,0,0,0), not Quaternion.identity, so a
                // nil rotation does not give the identity rotation.
                Quaternion quaternion2 = new Quaternion();
                rotation = quaternion2;
            }
            UnityEngine.Object obj3 = UnityEngine.Object.Instantiate(obj2, position, rotation);
            string metaTable = (obj3 == null) ? string.Empty : obj3.GetType().Name;
            // Here slot 4 overrides the metatable name, because slots 2 and 3 hold position and
            // rotation.
            if (LuaDLL.lua_isstring(L, 4))
            {
                metaTable = LuaDLL.lua_tostring(L, 4);
            }
            if (obj3 == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj3, metaTable);
            return 1;
        }

        /// <summary>
        /// Stack trace: table T is filled with functions, and a copy of it is popped into global
        /// mtObject. A new table P gets __index = T and is popped into global mtpObject, and the
        /// final pop removes T, leaving the stack as it was. "unbind" maps to
        /// LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.get_name));
            LuaDLL.lua_setfield(L, -2, "get_name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.set_name));
            LuaDLL.lua_setfield(L, -2, "set_name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.get_hideFlags));
            LuaDLL.lua_setfield(L, -2, "get_hideFlags");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.set_hideFlags));
            LuaDLL.lua_setfield(L, -2, "set_hideFlags");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.GetInstanceID));
            LuaDLL.lua_setfield(L, -2, "GetInstanceID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.ToString));
            LuaDLL.lua_setfield(L, -2, "ToString");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.Destroy));
            LuaDLL.lua_setfield(L, -2, "Destroy");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.DestroyImmediate));
            LuaDLL.lua_setfield(L, -2, "DestroyImmediate");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.DontDestroyOnLoad));
            LuaDLL.lua_setfield(L, -2, "DontDestroyOnLoad");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.Instantiate));
            LuaDLL.lua_setfield(L, -2, "Instantiate");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.InstantiateEx));
            LuaDLL.lua_setfield(L, -2, "InstantiateEx");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.IsEq));
            LuaDLL.lua_setfield(L, -2, "IsEq");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaObject.GetClassName));
            LuaDLL.lua_setfield(L, -2, "GetClassName");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtObject");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpObject");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Stack trace: [T=mtObject, M] where M gets name "Object" and __gc. Then E (empty) and
        /// createcstable are pushed, and the three pushvalue -4 calls copy T, M and E in that
        /// order. pcall calls createcstable(T, M, E) with no results, leaving [T, M, E].
        /// setmetatable pops E as M's metatable, setglobal pops M as global Object, and the final
        /// pop removes T.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtObject");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Object");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Object");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Nil in either slot counts as null, so IsEq(nil, nil) pushes true. The operands are typed
        /// object, so == compares references, not Unity's overloaded null-aware equality. Any
        /// exception becomes a Lua error carrying the exception text.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int IsEq(IntPtr L)
        {
            try
            {
                object obj2;
                object obj3;
                // One pointer variable is reused for both slots; each lookup converts it to Int64
                // to match the objs keys.
                IntPtr user = new IntPtr();
                obj2 = null;
                if (!LuaDLL.lua_isnil(L, 1))
                {
                    user = LuaDLL.lua_touserdata(L, 1);
                    if (!objs.TryGetValue(user.ToInt64(), out obj2))
                    {
                        LuaStatic.traceback(L, "Lua traceback:");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                    if (obj2 == null)
                    {
                        LuaStatic.traceback(L, "nullobj call");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                }
                else
                {
                    obj2 = null;
                }
                obj3 = null;
                if (!LuaDLL.lua_isnil(L, 2))
                {
                    user = LuaDLL.lua_touserdata(L, 2);
                    if (!objs.TryGetValue(user.ToInt64(), out obj3))
                    {
                        LuaStatic.traceback(L, "Lua traceback:");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                    if (obj3 == null)
                    {
                        LuaStatic.traceback(L, "nullobj call");
                        LuaDLL.lua_error(L);
                        return 1;
                    }
                }
                else
                {
                    obj3 = null;
                }
                LuaDLL.lua_pushboolean(L, obj2 == obj3);
                return 1;
            }
            catch (Exception exception)
            {
                string str = exception.ToString();
                LuaStatic.traceback(L, str);
                LuaDLL.lua_error(L);
                return 1;
            }
        }

        /// <summary>
        /// Pushes the short runtime type name without its namespace, for example "Transform" for a
        /// Transform. Exceptions are traced in the catch, and the lua_error after it raises them in
        /// Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetClassName(IntPtr L)
        {
            try
            {
                UnityEngine.Object obj2 = Funcs.GetObj(L, 1) as UnityEngine.Object;
                if (obj2 == null)
                {
                    LuaStatic.traceback(L, "nullobj call");
                    LuaDLL.lua_error(L);
                    return 1;
                }
                string name = obj2.GetType().Name;
                LuaDLL.lua_pushstring(L, name);
                return 1;
            }
            catch (Exception exception)
            {
                string str2 = exception.ToString();
                LuaStatic.traceback(L, str2);
            }
            LuaDLL.lua_error(L);
            return 1;
        }
    }
}
