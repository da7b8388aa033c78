/*
 * Exposes UnityEngine.Collider to Lua as static C callbacks that take the lua_State pointer L and
 * return how many values they pushed. Each accessor reads the Collider from Lua stack slot 1
 * through Funcs.GetObj, raises a Lua error when that is not a live Collider, and pushes its result
 * back through LuaDLL or LuaStatic helpers. Register collects every callback into a method table
 * published as global mtCollider, plus a table mtpCollider whose __index points at it. SetMtLink
 * later reads mtCollider and the global mtpComponent, so it relies on Register having run and on
 * mtpComponent being set. It chains the two and builds the global Collider table through the Lua
 * function createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaCollider
    {

        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, keyed by the address of each Lua
        /// userdata converted to long; get_isnil reads it to map a userdata back to its C# object.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Slot 1 holds the Collider userdata; one boolean is pushed and 1 is the count of Lua
        /// results. The null test uses UnityEngine.Object's == overload, so a destroyed Collider
        /// takes the error branch, and so does an object of another type, because the as cast
        /// yields null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_enabled(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                // Reports the message with a Lua traceback, then lua_error raises a Lua error;
                // every callback here except get_isnil guards slot 1 this way.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            bool o = obj.enabled;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

        /// <summary>
        /// Slot 2 is read with lua_toboolean, so nil and false give false and any other value,
        /// including 0, gives true. Returns 0 because nothing is pushed.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_enabled(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.enabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_attachedRigidbody(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A missing Rigidbody is handed to addGameObject2Lua as null with an empty type name;
            // only a real one is tagged "Rigidbody".
            if (obj.attachedRigidbody == null)
            {
                LuaStatic.addGameObject2Lua(L, null, "");
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.attachedRigidbody, "Rigidbody");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isTrigger(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            bool o = obj.isTrigger;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isTrigger(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.isTrigger = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// In Unity, reading Collider.material gives a per-collider instance, duplicating a shared
        /// material, while get_sharedMaterial reads the asset itself; the null handling matches
        /// get_attachedRigidbody.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_material(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.material == null)
            {
                LuaStatic.addGameObject2Lua(L, null, "");
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.material, "PhysicMaterial");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_material(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            object v;
            // A nil slot 2 clears the material. Any other value goes through a direct
            // PhysicMaterial cast, so another object type throws InvalidCastException, and this
            // callback has no catch around it. v only carries the value on its way to the
            // property.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                v = (PhysicMaterial)Funcs.GetObj(L, 2);

                obj.material = (PhysicMaterial)v;
            }
            else
            {
                v = null;

                obj.material = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sharedMaterial(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.sharedMaterial == null)
            {
                LuaStatic.addGameObject2Lua(L, null, "");
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.sharedMaterial, "PhysicMaterial");
            }
            return 1;
        }

        /// <summary>
        /// Same nil and cast rules as set_material, but the value goes to sharedMaterial, so no
        /// per-collider instance is involved.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sharedMaterial(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            object v;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                v = (PhysicMaterial)Funcs.GetObj(L, 2);

                obj.sharedMaterial = (PhysicMaterial)v;
            }
            else
            {
                v = null;

                obj.sharedMaterial = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_bounds(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Bounds is a struct, so the world-space box is copied when it is read and boxed again
            // when it is pushed; moving the collider later does not change the Lua value.
            Bounds o = obj.bounds;
            LuaStatic.addGameObject2Lua(L, o, "Bounds");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ClosestPointOnBounds(IntPtr L)
        {

            Collider obj = Funcs.GetObj(L, 1) as Collider;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 is read as a Vector3. For bounds centered at the origin with extents 1, the
            // point (3, 0.5, 0) gives (1, 0.5, 0); a point inside the box comes back unchanged.
            // The result is pushed through WriteVector3ToLua.
            Vector3 position2 = default(Vector3);
            Vector3 r2arg = LuaStatic.ReadVector3FromLua(L, 2);
            position2 = r2arg;

            Vector3 o = obj.ClosestPointOnBounds(position2);
            LuaStatic.WriteVector3ToLua(L, o);
            return 1;
        }

        /// <summary>
        /// Needs no live object. It looks up the userdata address in objs and pushes true when
        /// there is no entry. When there is one, it pushes whether the stored Collider compares
        /// equal to null, which includes destroyed ones. The cast requires the entry to hold a
        /// Collider or null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr id = LuaDLL.lua_touserdata(L, 1);
            Collider ret = null;
            object v;
            if (objs.TryGetValue(id.ToInt64(), out v))
            {
                ret = (Collider)v;
                LuaDLL.lua_pushboolean(L, ret == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Stack trace: newtable leaves T at -1, and each push/setfield(-2) pair stores one
        /// callback in T. "unbind" maps to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(System.IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_enabled));
            LuaDLL.lua_setfield(L, -2, "get_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_enabled));
            LuaDLL.lua_setfield(L, -2, "set_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_attachedRigidbody));
            LuaDLL.lua_setfield(L, -2, "get_attachedRigidbody");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isTrigger));
            LuaDLL.lua_setfield(L, -2, "get_isTrigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isTrigger));
            LuaDLL.lua_setfield(L, -2, "set_isTrigger");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_material));
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_material));
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sharedMaterial));
            LuaDLL.lua_setfield(L, -2, "get_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sharedMaterial));
            LuaDLL.lua_setfield(L, -2, "set_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_bounds));
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ClosestPointOnBounds));
            LuaDLL.lua_setfield(L, -2, "ClosestPointOnBounds");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // setglobal pops what it stores, so a copy is stored as mtCollider and T stays at -1
            // for the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtCollider");

            LuaDLL.lua_newtable(L);
            // With [T, P] on the stack, pushing T again and calling setfield(-2) sets P.__index =
            // T. Lookups on a table whose metatable is mtpCollider then fall through to the
            // callbacks.
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpCollider");
            // setglobal already popped P, so this pops T and the stack ends as it started.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Stack trace: [T] after mtCollider is fetched, then mtpComponent is pushed, and
        /// setmetatable(-2) pops it onto T. Names missing from T are then looked up through
        /// mtpComponent's table.
        /// </summary>
        public static void SetMtLink(System.IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtCollider");
            LuaDLL.lua_getglobal(L, "mtpComponent");
            LuaDLL.lua_setmetatable(L, -2);
            // New table M gets name = "Collider" and __gc = LuaStatic.GameObjectGC; a further new
            // table G follows it, so the stack is [T, M, G].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Collider");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches three slots below the top, so the three pushes copy T, M
            // and G in that order. pcall then runs createcstable(T, M, G) with no results and pops
            // the function and its arguments; its status code is not checked.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops G and makes it M's metatable; setglobal then stores M as global Collider, and
            // the pop drops T.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Collider");
            LuaDLL.lua_pop(L, 1);
        }
    }

}
