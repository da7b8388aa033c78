/*
 * Exposes UnityEngine.Bounds to Lua as C callbacks. Each callback reads a boxed Bounds from stack
 * index 1 and any arguments from index 2 onward, then pushes its results. Because Bounds is a
 * struct, every callback works on an unboxed copy. Each setter and each wrapped method, but not
 * the getters or the two equality callbacks, stores that copy back into the shared objs dictionary
 * under the userdata address, so later calls see the change. Register must run first to build and
 * publish the method table mtBounds. SetMtLink then chains that table to mtpValueType and
 * publishes the global Bounds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaBounds
    {
        /// <summary>
        /// Holds the same dictionary as LuaStatic.objs. Keys are Lua userdata addresses converted
        /// to Int64, and the write-backs below replace the boxed Bounds stored there.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_center(System.IntPtr L)
        {
            // Unboxing yields a copy. If index 1 maps to null or to a non-Bounds object, this cast
            // throws instead of raising a Lua error. The return value 1 tells Lua that one Vector3
            // was pushed.
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            LuaStatic.WriteVector3ToLua(L, arg0.center);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_center(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // Assigning center keeps extents, so min and max both shift: center (0,0,0) with
            // extents (1,1,1), moved to center (5,0,0), gives min (4,-1,-1) and max (6,1,1).
            arg0.center = v;
            ptr = LuaDLL.lua_touserdata(L, 1);
            // arg0 is only a local copy; without storing it back under the userdata address at
            // index 1, the new center would be lost on the next read.
            objs[ptr.ToInt64()] = arg0;
            // Returns zero results because the setter pushes nothing.
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_size(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            // size is twice the extents: extents (2,1,1) read back as (4,2,2).
            LuaStatic.WriteVector3ToLua(L, arg0.size);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_size(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // The new size becomes extents of half its value around the unchanged center, so size
            // (4,2,2) gives extents (2,1,1).
            arg0.size = v;
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_extents(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            // Extents are half-sizes measured from the center on each axis.
            LuaStatic.WriteVector3ToLua(L, arg0.extents);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_extents(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // The center stays fixed, so center (0,0,0) with new extents (2,1,1) gives min
            // (-2,-1,-1) and max (2,1,1).
            arg0.extents = v;
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_min(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            // min is derived as center minus extents, so center (1,0,0) with extents (2,1,1)
            // yields (-1,-1,-1).
            LuaStatic.WriteVector3ToLua(L, arg0.min);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_min(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // Setting min keeps the current max and recomputes center and extents: center (0,0,0),
            // extents (1,1,1) and new min (-3,-1,-1) give center (-1,0,0) and extents (2,1,1).
            arg0.min = v;
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_max(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            // max is derived as center plus extents.
            LuaStatic.WriteVector3ToLua(L, arg0.max);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_max(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1;
            arg1 = default(UnityEngine.Vector3);
            v = arg1;
            v = LuaStatic.ReadVector3FromLua(L, 2);
            // Mirrors set_min with min held fixed, so min (-1,-1,-1) and a new max (3,1,1) give
            // center (1,0,0) and extents (2,1,1).
            arg0.max = v;
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetMinMax(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v2, v3, arg0;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1Type;
            arg1Type = default(UnityEngine.Vector3);
            v2 = arg1Type;
            UnityEngine.Vector3 arg0Type2;
            arg0Type2 = default(UnityEngine.Vector3);
            v3 = arg0Type2;
            // Index 2 supplies the new min and index 3 the new max.
            v3 = LuaStatic.ReadVector3FromLua(L, 2);
            v2 = v3;
            UnityEngine.Vector3 arg1Type3;
            arg1Type3 = default(UnityEngine.Vector3);
            arg0 = arg1Type3;
            arg0 = LuaStatic.ReadVector3FromLua(L, 3);
            // Extents become half of max minus min, and center becomes min plus extents: min
            // (0,0,0) and max (4,2,2) give center (2,1,1) and extents (2,1,1). Swapped arguments
            // are not reordered and produce negative extents.
            arg0Type.SetMinMax(v2, arg0);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Encapsulate(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v2, arg0;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1Type;
            arg1Type = default(UnityEngine.Vector3);
            v2 = arg1Type;
            UnityEngine.Vector3 arg1Type2;
            arg1Type2 = default(UnityEngine.Vector3);
            arg0 = arg1Type2;
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);
            v2 = arg0;
            // Grows the box just enough to include the point and never shrinks it: min (0,0,0),
            // max (1,1,1) encapsulating (3,0.5,0.5) gives max (3,1,1).
            arg0Type.Encapsulate(v2);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Encapsulate_2(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Bounds arg1;
            // A nil second argument becomes default(Bounds), a zero-size box at the origin, so
            // encapsulating it still pulls the bounds out to (0,0,0): min (4,4,4) and max (6,6,6)
            // become min (0,0,0) and max (6,6,6).
            if (!LuaDLL.lua_isnil(L, 2)) { arg1 = (UnityEngine.Bounds)Funcs.GetObj(L, 2); } else { UnityEngine.Bounds _argConst; _argConst = default(UnityEngine.Bounds); arg1 = _argConst; }
            System.IntPtr ptr;
            arg0.Encapsulate(arg1);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Expand(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            float arg0 = 0;
            // lua_tonumber gives 0 for a value that is neither a number nor a numeric string, and
            // expanding by 0 leaves the bounds unchanged.
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            // The amount is added to size, half on each side: size (2,2,2) expanded by 1 becomes
            // (3,3,3) with the center unmoved.
            arg0Type.Expand(arg0);
            System.IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Expand_2(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v2, arg0;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1Type;
            arg1Type = default(UnityEngine.Vector3);
            v2 = arg1Type;
            UnityEngine.Vector3 arg1Type2;
            arg1Type2 = default(UnityEngine.Vector3);
            arg0 = arg1Type2;
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);
            v2 = arg0;
            // Per-axis form of Expand, so size (2,2,2) expanded by (2,0,0) becomes (4,2,2).
            arg0Type.Expand(v2);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Intersects(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Bounds arg1;
            // Nil becomes a zero-size box at the origin, so the result then tells whether the
            // origin lies within these bounds, surface included.
            if (!LuaDLL.lua_isnil(L, 2)) { arg1 = (UnityEngine.Bounds)Funcs.GetObj(L, 2); } else { UnityEngine.Bounds _argConst; _argConst = default(UnityEngine.Bounds); arg1 = _argConst; }
            bool v;
            System.IntPtr ptr;
            v = arg0.Intersects(arg1);
            // Pushes one boolean, hence the return value 1.
            LuaDLL.lua_pushboolean(L, v);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Contains(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v2, arg0;
            bool v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1Type;
            arg1Type = default(UnityEngine.Vector3);
            v2 = arg1Type;
            UnityEngine.Vector3 arg1Type2;
            arg1Type2 = default(UnityEngine.Vector3);
            arg0 = arg1Type2;
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);
            v2 = arg0;
            // Only queries the point; arg0 is not modified before it is stored back.
            v = arg0Type.Contains(v2);
            LuaDLL.lua_pushboolean(L, v);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SqrDistance(System.IntPtr L)
        {
            UnityEngine.Bounds arg0Type = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Vector3 v2, arg0;
            float v;
            System.IntPtr ptr;
            UnityEngine.Vector3 arg1Type;
            arg1Type = default(UnityEngine.Vector3);
            v2 = arg1Type;
            UnityEngine.Vector3 arg1Type2;
            arg1Type2 = default(UnityEngine.Vector3);
            arg0 = arg1Type2;
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);
            v2 = arg0;
            // Squared distance from the point to the nearest point of the box, or 0 when the point
            // is inside: min (0,0,0), max (1,1,1) and point (3,1,1) give 4.
            v = arg0Type.SqrDistance(v2);
            LuaDLL.lua_pushnumber(L, v);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0Type;
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int IntersectRay(System.IntPtr L)
        {
            UnityEngine.Bounds arg0 = (UnityEngine.Bounds)Funcs.GetObj(L, 1);
            UnityEngine.Ray arg1;
            // A nil ray becomes default(Ray), whose origin and direction are both zero vectors.
            if (!LuaDLL.lua_isnil(L, 2)) { arg1 = (UnityEngine.Ray)Funcs.GetObj(L, 2); } else { UnityEngine.Ray _argConst; _argConst = default(UnityEngine.Ray); arg1 = _argConst; }
            bool v;
            System.IntPtr ptr;
            v = arg0.IntersectRay(arg1);
            LuaDLL.lua_pushboolean(L, v);
            ptr = LuaDLL.lua_touserdata(L, 1);
            objs[ptr.ToInt64()] = arg0;
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int __eq(System.IntPtr L)
        {
            // Not placed in the method table; SetMtLink stores this as the __eq entry of the
            // Bounds table, while op_Inequality is reached by name through mtBounds.
            UnityEngine.Bounds v1, v2;
            bool v;
            UnityEngine.Bounds arg0Type;
            arg0Type = default(UnityEngine.Bounds);
            v1 = arg0Type;
            UnityEngine.Bounds arg0Type2;
            // Nil on either side is read as default(Bounds), so nil compares equal to a zero-size
            // box at the origin.
            if (!LuaDLL.lua_isnil(L, 1)) { v1 = (UnityEngine.Bounds)Funcs.GetObj(L, 1); } else { arg0Type2 = default(UnityEngine.Bounds); v1 = arg0Type2; }
            UnityEngine.Bounds arg1Type;
            arg1Type = default(UnityEngine.Bounds);
            v2 = arg1Type;
            UnityEngine.Bounds arg0Type3;
            if (!LuaDLL.lua_isnil(L, 2)) { v2 = (UnityEngine.Bounds)Funcs.GetObj(L, 2); } else { arg0Type3 = default(UnityEngine.Bounds); v2 = arg0Type3; }
            // Uses the Bounds == operator, which compares center and extents.
            v = (v1 == v2);
            LuaDLL.lua_pushboolean(L, v);
            return 1;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int op_Inequality(System.IntPtr L)
        {
            UnityEngine.Bounds v1, v2;
            bool v;
            UnityEngine.Bounds arg0Type;
            arg0Type = default(UnityEngine.Bounds);
            v1 = arg0Type;
            UnityEngine.Bounds arg0Type2;
            if (!LuaDLL.lua_isnil(L, 1)) { v1 = (UnityEngine.Bounds)Funcs.GetObj(L, 1); } else { arg0Type2 = default(UnityEngine.Bounds); v1 = arg0Type2; }
            UnityEngine.Bounds arg1Type;
            arg1Type = default(UnityEngine.Bounds);
            v2 = arg1Type;
            UnityEngine.Bounds arg0Type3;
            if (!LuaDLL.lua_isnil(L, 2)) { v2 = (UnityEngine.Bounds)Funcs.GetObj(L, 2); } else { arg0Type3 = default(UnityEngine.Bounds); v2 = arg0Type3; }
            // Same nil handling as __eq, returning the negated comparison.
            v = (v1 != v2);
            LuaDLL.lua_pushboolean(L, v);
            return 1;
        }

        public static void Register(System.IntPtr L)
        {
            // After each function is pushed the table sits at -2, and lua_setfield pops the
            // function, leaving the table on top again for the next pair.
            LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_center));
            LuaDLL.lua_setfield(L, -2, "get_center");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_center));
            LuaDLL.lua_setfield(L, -2, "set_center");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_size));
            LuaDLL.lua_setfield(L, -2, "get_size");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_size));
            LuaDLL.lua_setfield(L, -2, "set_size");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_extents));
            LuaDLL.lua_setfield(L, -2, "get_extents");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_extents));
            LuaDLL.lua_setfield(L, -2, "set_extents");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_min));
            LuaDLL.lua_setfield(L, -2, "get_min");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_min));
            LuaDLL.lua_setfield(L, -2, "set_min");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_max));
            LuaDLL.lua_setfield(L, -2, "get_max");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_max));
            LuaDLL.lua_setfield(L, -2, "set_max");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetMinMax));
            LuaDLL.lua_setfield(L, -2, "SetMinMax");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Encapsulate));
            LuaDLL.lua_setfield(L, -2, "Encapsulate");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Encapsulate_2));
            LuaDLL.lua_setfield(L, -2, "Encapsulate_2");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Expand));
            LuaDLL.lua_setfield(L, -2, "Expand");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Expand_2));
            LuaDLL.lua_setfield(L, -2, "Expand_2");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Intersects));
            LuaDLL.lua_setfield(L, -2, "Intersects");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Contains));
            LuaDLL.lua_setfield(L, -2, "Contains");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SqrDistance));
            LuaDLL.lua_setfield(L, -2, "SqrDistance");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IntersectRay));
            LuaDLL.lua_setfield(L, -2, "IntersectRay");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(op_Inequality));
            LuaDLL.lua_setfield(L, -2, "op_Inequality");

            // unbind is bound to LuaStatic.removeGameObjectFrameCache, the same callback each
            // wrapper in this document registers.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicates the table so setglobal can publish it as mtBounds while a copy stays on
            // the stack.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtBounds");
            // Builds mtpBounds with __index set to mtBounds, so a table given mtpBounds as its
            // metatable looks up missing keys in mtBounds, the way SetMtLink below chains to
            // mtpValueType.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpBounds");

            // Pops the method table, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(System.IntPtr L)
        {
            // Reads both globals, so Register for this type and for the one that publishes
            // mtpValueType must already have run.
            LuaDLL.lua_getglobal(L, "mtBounds");
            LuaDLL.lua_getglobal(L, "mtpValueType");
            // Pops mtpValueType and makes it the metatable of mtBounds, so names absent from
            // mtBounds fall through to its __index.
            LuaDLL.lua_setmetatable(L, -2);
            // This new table, M, is published below as global Bounds and carries the name plus the
            // __eq and __gc entries.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "Bounds");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(__eq));
            LuaDLL.lua_setfield(L, -2, "__eq");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is mtBounds, M, G, createcstable; each pushvalue -4 copies the next of
            // mtBounds, M and G in turn as the three call arguments.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // The call consumes the function and its three arguments and returns nothing, leaving
            // mtBounds, M, G.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops G and makes it M's metatable; setglobal then pops M into Bounds, and the final
            // pop removes mtBounds.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "Bounds");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
