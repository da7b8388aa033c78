/*
 * Makes SkinnedMeshRenderer properties and methods callable from Lua, converting values at each
 * call. Transform arrays become 1-based Lua tables and back, Bounds passes as a boxed value,
 * SkinQuality as an integer, and meshes through Funcs.GetObj. Each instance callback checks index
 * 1 the same way and reports a missing renderer as a Lua error. Register and SetMtLink follow the
 * same two-step setup as the other bindings, with mtpRenderer as the base.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaSkinnedMeshRenderer
    {
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bones(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            int index = 0;
            LuaDLL.lua_newtable(L);
            foreach (Transform o in obj.bones)
            {
                // Null entries are still pushed, through addGameObject2Lua with an empty type
                // name, and index still advances, so later bones keep their positions.
                if (o == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, o, "Transform");
                }

                index++;
                // Before the insert the stack is table, wrapper, key. lua_insert moves the key
                // under the wrapper, so settable(-3) stores table[index] = wrapper and pops both,
                // leaving the table on top. For bones a and b the result is {a, b} at keys 1 and
                // 2.
                LuaDLL.lua_pushnumber(L, index);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bones(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            List<Transform> v = new List<Transform>();
            // lua_objlen gives the table's length, so only keys 1..n are read and non-integer keys
            // are ignored. The gettable at -2 needs the table to be the top argument, which holds
            // when exactly the renderer and the table are passed.
            for (int index = LuaDLL.lua_objlen(L, 2), i = 0; i < index; i++)
            {
                Transform o = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    // A non-nil entry that maps to anything other than a Transform makes the cast
                    // throw.
                    o = (UnityEngine.Transform) Funcs.GetObj(L, -1);
                }
                else
                {
                    o = null;
                }

                // Popping each fetched value restores the stack, so -2 again refers to the table
                // on the next pass.
                LuaDLL.lua_pop(L, 1);
                v.Add(o);
            }

            // The whole array is replaced at once; an empty table assigns an empty array.
            obj.bones = v.ToArray();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_localBounds(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Bounds is a struct, so it is boxed when passed here.
            LuaStatic.addGameObject2Lua(L, obj.localBounds, "Bounds");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_localBounds(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Unboxing needs the mapped object to be exactly a boxed Bounds. Nil resets to
                // default(Bounds), whose center and extents are zero.
                obj.localBounds = (UnityEngine.Bounds) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.localBounds = default(Bounds);
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_quality(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The enum passes as its integer value. set_quality casts it back, and a C# enum cast
            // does not check that the number names a defined SkinQuality.
            LuaDLL.lua_pushinteger(L, (int) obj.quality);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_quality(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.quality = (UnityEngine.SkinQuality) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sharedMesh(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Unity's == treats a destroyed mesh as null, so a destroyed sharedMesh is pushed the
            // same way as a missing one.
            if (obj.sharedMesh == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.sharedMesh, "Mesh");
            }

            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sharedMesh(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.sharedMesh = (UnityEngine.Mesh) Funcs.GetObj(L, 2);
            }
            else
            {
                obj.sharedMesh = null;
            }

            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_updateWhenOffscreen(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.updateWhenOffscreen);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_updateWhenOffscreen(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // lua_toboolean follows Lua truth: only nil and false give false, so passing 0 turns
            // updateWhenOffscreen on.
            obj.updateWhenOffscreen = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int BakeMesh(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Mesh mesh = null;
            // Nil for the target mesh is passed on to BakeMesh as null; otherwise the argument
            // must map to a Mesh.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                mesh = (UnityEngine.Mesh) Funcs.GetObj(L, 2);
            }
            else
            {
                mesh = null;
            }

            obj.BakeMesh(mesh);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetBlendShapeWeight(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            int index = 0;
            // The blend shape index is read from argument 2 as an integer, and the weight is
            // pushed back as a Lua number.
            index = LuaDLL.lua_tointeger(L, 2);
            float ret = obj.GetBlendShapeWeight(index);
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetBlendShapeWeight(IntPtr L)
        {
            UnityEngine.SkinnedMeshRenderer obj = Funcs.GetObj(L, 1) as UnityEngine.SkinnedMeshRenderer;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            int index = 0;
            index = LuaDLL.lua_tointeger(L, 2);
            float value = 0;
            // The weight is argument 3, narrowed from the Lua double to float before it is applied
            // to the index from argument 2.
            value = (float) LuaDLL.lua_tonumber(L, 3);
            obj.SetBlendShapeWeight(index, value);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr trueObjId = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.SkinnedMeshRenderer oin = null;
            object o = null;
            // Same lookup as the other get_isnil callbacks, cast to SkinnedMeshRenderer. A mapped
            // entry reports true once Unity considers the renderer destroyed.
            if (objs.TryGetValue(trueObjId.ToInt64(), out o))
            {
                oin = (UnityEngine.SkinnedMeshRenderer) o;
                LuaDLL.lua_pushboolean(L, oin == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Each pushstdcallcfunction/setfield pair stores one callback in the table on top and
            // leaves only the table on the stack. The unbind key maps to
            // LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_bones);
            LuaDLL.lua_setfield(L, -2, "get_bones");
            LuaDLL.lua_pushstdcallcfunction(L, set_bones);
            LuaDLL.lua_setfield(L, -2, "set_bones");
            LuaDLL.lua_pushstdcallcfunction(L, get_localBounds);
            LuaDLL.lua_setfield(L, -2, "get_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_localBounds);
            LuaDLL.lua_setfield(L, -2, "set_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_quality);
            LuaDLL.lua_setfield(L, -2, "get_quality");
            LuaDLL.lua_pushstdcallcfunction(L, set_quality);
            LuaDLL.lua_setfield(L, -2, "set_quality");
            LuaDLL.lua_pushstdcallcfunction(L, get_sharedMesh);
            LuaDLL.lua_setfield(L, -2, "get_sharedMesh");
            LuaDLL.lua_pushstdcallcfunction(L, set_sharedMesh);
            LuaDLL.lua_setfield(L, -2, "set_sharedMesh");
            LuaDLL.lua_pushstdcallcfunction(L, get_updateWhenOffscreen);
            LuaDLL.lua_setfield(L, -2, "get_updateWhenOffscreen");
            LuaDLL.lua_pushstdcallcfunction(L, set_updateWhenOffscreen);
            LuaDLL.lua_setfield(L, -2, "set_updateWhenOffscreen");
            LuaDLL.lua_pushstdcallcfunction(L, BakeMesh);
            LuaDLL.lua_setfield(L, -2, "BakeMesh");
            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeWeight);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeWeight");
            LuaDLL.lua_pushstdcallcfunction(L, SetBlendShapeWeight);
            LuaDLL.lua_setfield(L, -2, "SetBlendShapeWeight");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtSkinnedMeshRenderer");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpSkinnedMeshRenderer");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            // mtSkinnedMeshRenderer gets mtpRenderer as its metatable, so names missing here
            // resolve through the Renderer binding's __index. The Renderer binding's Register must
            // already have set mtpRenderer.
            LuaDLL.lua_getglobal(L, "mtSkinnedMeshRenderer");
            LuaDLL.lua_getglobal(L, "mtpRenderer");
            LuaDLL.lua_setmetatable(L, -2);
            // This table becomes the global SkinnedMeshRenderer; it carries the type name and
            // GameObjectGC as __gc.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "SkinnedMeshRenderer");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack holds the mt table, the named table, an empty table and createcstable.
            // Each pushvalue(-4) copies the next of the three tables, so createcstable receives
            // them in that order. The pcall keeps no results.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table, as filled by createcstable, becomes the named table's metatable.
            // setglobal then pops the named table, and the final pop removes
            // mtSkinnedMeshRenderer, returning the stack to its entry height.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "SkinnedMeshRenderer");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
