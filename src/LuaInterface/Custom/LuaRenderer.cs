/*
 * Exposes the properties of a UnityEngine Renderer to Lua as static C callbacks. Each callback
 * takes the renderer from Lua stack slot 1 through Funcs.GetObj. A getter pushes one value and
 * returns 1, and a setter reads slot 2, assigns it and returns 0. Register collects the callbacks
 * into a function table, published as the global mtRenderer, plus a proxy table mtpRenderer whose
 * __index points at it. SetMtLink reads mtRenderer, so Register has to run first; it chains that
 * table under mtpComponent and builds the global Renderer table through the Lua function
 * createcstable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaRenderer
    {
        public LuaRenderer() { }

      /// <summary>
      /// Initialized from LuaStatic.objs, so it is the same dictionary object that LuaStatic holds
      /// at type initialization. get_isnil looks values up here by userdata address, without going
      /// through Funcs.GetObj.
      /// </summary>
      public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_bounds(IntPtr L)
        {
            // The `as` cast yields null both when slot 1 resolves to nothing and when it holds an
            // object of another type. Unity's overloaded == also reports a destroyed Renderer as
            // null, so all three cases take the error path below.
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            // This guard opens every accessor in the class. traceback gets the message, then
            // lua_error raises it as a Lua error. The script therefore sees a Lua error instead of
            // a C# NullReferenceException from the property access.
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Bounds is a struct, so the getter hands over the value returned by the property. It
            // goes through the generic object path tagged "Bounds" rather than a dedicated writer
            // like the Vector4 one used further down.
            LuaStatic.addGameObject2Lua(L, me.bounds, "Bounds");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_castShadows(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Getters push exactly one value and return 1, which tells Lua how many results the
            // call produced.
            LuaDLL.lua_pushboolean(L, me.castShadows);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_castShadows(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // lua_toboolean follows Lua truthiness: only nil and false give false. An argument of
            // 0 or an empty string therefore turns shadow casting on, and a missing argument turns
            // it off.
            me.castShadows = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_enabled(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L, me.enabled);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_enabled(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            me.enabled = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isPartOfStaticBatch(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Read-only in this binding: Register adds no set_isPartOfStaticBatch, and the same
            // holds for isVisible, bounds and both matrices.
            LuaDLL.lua_pushboolean(L, me.isPartOfStaticBatch);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isVisible(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L, me.isVisible);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lightmapIndex(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, me.lightmapIndex);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lightmapIndex(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // In standard Lua, lua_tointeger returns 0 when slot 2 is not a number or a numeric
            // string, so calling the setter without a value sets index 0. The result is narrowed
            // to int before assignment.
            me.lightmapIndex = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lightmapTilingOffset(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Vector4 values use the paired WriteVector4ToLua/ReadVector4FromLua helpers, whereas
            // Bounds and Matrix4x4 use addGameObject2Lua. The setter below must read the same
            // layout this writes.
            LuaStatic.WriteVector4ToLua(L, me.lightmapTilingOffset);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lightmapTilingOffset(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            Vector4 val;
            val = default(UnityEngine.Vector4);
    // The value read from slot 2 replaces the default assigned just above. It is cast to Vector4
    // before being stored on the renderer.
    val = (UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, 2);
            me.lightmapTilingOffset = val;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lightProbeAnchor(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Reference-typed getters check for null first and then call addGameObject2Lua with
            // null and an empty type name instead of a type tag. Lua scripts can therefore receive
            // a "no object" result rather than a wrapped null.
            if (me.lightProbeAnchor == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, me.lightProbeAnchor, "Transform");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lightProbeAnchor(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // A nil argument clears the anchor. Any other value goes through Funcs.GetObj and a
            // direct cast, and the cast throws InvalidCastException when that object is not a
            // Transform.
            if (!LuaDLL.lua_isnil(L, 2))
                me.lightProbeAnchor = (Transform)Funcs.GetObj(L, 2);
            else
                me.lightProbeAnchor = null;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_localToWorldMatrix(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Matrix4x4 is a struct, so the value read from the property is pushed under the
            // "Matrix4x4" tag, as with Bounds.
            LuaStatic.addGameObject2Lua(L, me.localToWorldMatrix, "Matrix4x4");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_material(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // In Unity, reading Renderer.material creates a per-renderer instance of the shared
            // material on first access. This getter can therefore allocate a material, while
            // get_sharedMaterial returns the asset that other renderers share.
            if (me.material == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, me.material, "Material");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_material(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Same nil-clears and cast rule as set_lightProbeAnchor, applied to Material.
            if (!LuaDLL.lua_isnil(L, 2))
                me.material = (Material)Funcs.GetObj(L, 2);
            else
                me.material = null;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_materials(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Builds a Lua array from the C# array. The counter starts at 0 and is incremented
            // before use, so the Lua indices start at 1.
            int __index = 0;
            LuaDLL.lua_newtable(L);
            foreach (var val in me.materials)
            {
                if (val == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, val, "Material");
                __index++;
                // For each element the value is already on top. The index is pushed, and
                // lua_insert moves it below the value, so the stack ends in table, index, value.
                // lua_settable(-3) then stores t[index] = value and pops both, so the table is
                // back on top for the next element. Example: with two materials the result is
                // {[1]=m1, [2]=m2}.
                LuaDLL.lua_pushnumber(L, __index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_materials(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            List<Material> me2 = new List<Material>();

    // Reads the Lua table in slot 2 into a list of the same length n.
    int n = LuaDLL.lua_objlen(L, 2);
    for(int i=0; i<n; ++i)
    {
    Material val = null;
        // lua_gettable(L, -2) finds the table one below the pushed key. This holds only when slot
        // 2 is the top of the stack, so the setter expects exactly two arguments, the renderer and
        // the table. The pop after each read restores the stack, which keeps -2 pointing at the
        // table on every iteration.
        LuaDLL.lua_pushinteger(L,i+1);
        LuaDLL.lua_gettable(L,-2);
        // A nil entry becomes a null array element, so the positions of the other materials are
        // kept.
        if(!LuaDLL.lua_isnil(L, -1))
            val = (Material)Funcs.GetObj(L, -1);
        else
            val = null;
        LuaDLL.lua_pop(L,1);
        me2.Add(val);
    }

            // The property receives a new array of length n. An empty Lua table therefore leaves
            // the renderer with no materials.
            me.materials = me2.ToArray();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_receiveShadows(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushboolean(L, me.receiveShadows);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_receiveShadows(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            me.receiveShadows = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sharedMaterial(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (me.sharedMaterial == null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
                LuaStatic.addGameObject2Lua(L, me.sharedMaterial, "Material");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sharedMaterial(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            if (!LuaDLL.lua_isnil(L, 2))
                me.sharedMaterial = (Material)Funcs.GetObj(L, 2);
            else
                me.sharedMaterial = null;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sharedMaterials(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            int __index = 0;
            LuaDLL.lua_newtable(L);
            // Same table-building steps as get_materials, over sharedMaterials, so no per-renderer
            // material instances are created here.
            foreach (var val in me.sharedMaterials)
            {
                if (val == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                    LuaStatic.addGameObject2Lua(L, val, "Material");
                __index++;
                LuaDLL.lua_pushnumber(L, __index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sharedMaterials(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            List<Material> me2 = new List<Material>();

    // Same reading rules as set_materials: slot 2 must be the top of the stack, and nil entries
    // become null elements.
    int n = LuaDLL.lua_objlen(L, 2);
    for(int i=0; i<n; ++i)
    {
    Material val = null;
        LuaDLL.lua_pushinteger(L,i+1);
        LuaDLL.lua_gettable(L,-2);
        if(!LuaDLL.lua_isnil(L, -1))
            val = (Material)Funcs.GetObj(L, -1);
        else
            val = null;
        LuaDLL.lua_pop(L,1);
        me2.Add(val);
    }

            // Replaces the whole shared material array; the array length is the Lua table length.
            me.sharedMaterials = me2.ToArray();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sortingLayerID(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, me.sortingLayerID);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sortingLayerID(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Same lua_tointeger conversion as set_lightmapIndex: a non-numeric argument gives 0,
            // and the result is narrowed to int.
            me.sortingLayerID = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sortingLayerName(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // The layer name is pushed as a Lua string; the setter below takes it back through
            // lua_tostring.
            LuaDLL.lua_pushstring(L, me.sortingLayerName);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sortingLayerName(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            me.sortingLayerName = (String)LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_sortingOrder(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaDLL.lua_pushinteger(L, me.sortingOrder);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_sortingOrder(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Uses the same integer conversion as the other int setters.
            me.sortingOrder = (int)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_useLightProbes(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            // Pushed as a Lua boolean; the setter below applies the same truthiness rule as
            // set_castShadows.
            LuaDLL.lua_pushboolean(L, me.useLightProbes);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_useLightProbes(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            me.useLightProbes = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_worldToLocalMatrix(IntPtr L)
        {
            Renderer me = Funcs.GetObj(L, 1) as Renderer;
            if (me == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error(L); return 1; }
            LuaStatic.addGameObject2Lua(L, me.worldToLocalMatrix, "Matrix4x4");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Reports whether the userdata in slot 1 no longer refers to a live Renderer. It
            // returns true when its address is not a key in objs. When the address is present, it
            // returns the result of Unity's overloaded ==, which is also true for a destroyed
            // renderer. It never raises the nullobj error.
            Renderer ret = null;
            object o = null;
            // The key is the userdata's address converted to a 64-bit integer, the same form as
            // the keys of objs.
            if (objs.TryGetValue(LuaDLL.lua_touserdata(L, 1).ToInt64(), out o))
            {
                ret = (Renderer)(o);
                LuaDLL.lua_pushboolean(L, ret == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// The stack is left as it was on entry: both tables it creates are either consumed by
        /// setglobal or popped at the end.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Function table F. Every get_/set_ callback is stored under its own name. Lua code
            // looks accessors up by these strings, so renaming a key breaks scripts that use it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_bounds));
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_castShadows));
            LuaDLL.lua_setfield(L, -2, "get_castShadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_castShadows));
            LuaDLL.lua_setfield(L, -2, "set_castShadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_enabled));
            LuaDLL.lua_setfield(L, -2, "get_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_enabled));
            LuaDLL.lua_setfield(L, -2, "set_enabled");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isPartOfStaticBatch));
            LuaDLL.lua_setfield(L, -2, "get_isPartOfStaticBatch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isVisible));
            LuaDLL.lua_setfield(L, -2, "get_isVisible");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lightmapIndex));
            LuaDLL.lua_setfield(L, -2, "get_lightmapIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lightmapIndex));
            LuaDLL.lua_setfield(L, -2, "set_lightmapIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lightmapTilingOffset));
            LuaDLL.lua_setfield(L, -2, "get_lightmapTilingOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lightmapTilingOffset));
            LuaDLL.lua_setfield(L, -2, "set_lightmapTilingOffset");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lightProbeAnchor));
            LuaDLL.lua_setfield(L, -2, "get_lightProbeAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lightProbeAnchor));
            LuaDLL.lua_setfield(L, -2, "set_lightProbeAnchor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_localToWorldMatrix));
            LuaDLL.lua_setfield(L, -2, "get_localToWorldMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_material));
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_material));
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_materials));
            LuaDLL.lua_setfield(L, -2, "get_materials");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_materials));
            LuaDLL.lua_setfield(L, -2, "set_materials");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_receiveShadows));
            LuaDLL.lua_setfield(L, -2, "get_receiveShadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_receiveShadows));
            LuaDLL.lua_setfield(L, -2, "set_receiveShadows");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sharedMaterial));
            LuaDLL.lua_setfield(L, -2, "get_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sharedMaterial));
            LuaDLL.lua_setfield(L, -2, "set_sharedMaterial");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sharedMaterials));
            LuaDLL.lua_setfield(L, -2, "get_sharedMaterials");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sharedMaterials));
            LuaDLL.lua_setfield(L, -2, "set_sharedMaterials");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sortingLayerID));
            LuaDLL.lua_setfield(L, -2, "get_sortingLayerID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sortingLayerID));
            LuaDLL.lua_setfield(L, -2, "set_sortingLayerID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sortingLayerName));
            LuaDLL.lua_setfield(L, -2, "get_sortingLayerName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sortingLayerName));
            LuaDLL.lua_setfield(L, -2, "set_sortingLayerName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sortingOrder));
            LuaDLL.lua_setfield(L, -2, "get_sortingOrder");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sortingOrder));
            LuaDLL.lua_setfield(L, -2, "set_sortingOrder");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useLightProbes));
            LuaDLL.lua_setfield(L, -2, "get_useLightProbes");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useLightProbes));
            LuaDLL.lua_setfield(L, -2, "set_useLightProbes");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_worldToLocalMatrix));
            LuaDLL.lua_setfield(L, -2, "get_worldToLocalMatrix");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" is not defined in this class; it maps to
            // LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated so that setglobal consumes the copy. Stack: [F] becomes [F,
            // F], then [F] after mtRenderer is set, leaving F available for the proxy table.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtRenderer");

            // Stack trace: newtable gives [F, P]. pushvalue(-2) gives [F, P, F]. setfield sets
            // P.__index = F and leaves [F, P]. setglobal stores P as mtpRenderer, leaving [F], and
            // the final pop empties what Register pushed.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpRenderer");
            LuaDLL.lua_pop(L, 1);
        }
        /// <summary>
        /// Depends on the globals mtRenderer (from Register), mtpComponent and createcstable, all
        /// of which must already exist in this Lua state.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Stack [F, C]. lua_setmetatable pops C and makes it F's metatable, leaving [F]. Keys
            // missing from mtRenderer are then looked up through mtpComponent, so Renderer
            // accessors fall back to those reachable from mtpComponent.
            LuaDLL.lua_getglobal(L, "mtRenderer");
            LuaDLL.lua_getglobal(L, "mtpComponent");
            LuaDLL.lua_setmetatable(L, -2);
            // Table M holds name = "Renderer" and __gc = LuaStatic.GameObjectGC; it becomes the
            // global Renderer.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Renderer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");

            // Table T; it becomes M's metatable once createcstable has run.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_getglobal(L, "createcstable");
            // With the stack at [F, M, T, fn], each pushvalue(-4) reaches one slot deeper into the
            // original three because the stack grows by one each time. The pushes copy F, then M,
            // then T, so createcstable is called as createcstable(F, M, T). The pcall consumes the
            // function and its three arguments and asks for no results, leaving [F, M, T].
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);

            // Pops T and sets it as M's metatable, giving [F, M]. setglobal then stores M as
            // Renderer, giving [F], and the last pop removes F, leaving the stack as it was on
            // entry.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Renderer");
            LuaDLL.lua_pop(L, 1);
        }

    }
}
