/*
 * Lets Lua scripts read and change a UnityEngine.Mesh and call its methods through static
 * callbacks that work on the Lua stack. Each callback resolves argument 1 to a Mesh with
 * Funcs.GetObj, raises a Lua error when that fails, converts the remaining arguments, forwards
 * them to the Mesh and pushes at most one result; arrays cross as 1-based Lua tables. Register
 * gathers the callbacks into a table published as mtMesh and mtpMesh, and SetMtLink, which reads
 * mtMesh, must run afterwards to chain it to mtpObject and publish the Mesh global. objs is
 * LuaStatic's shared map from userdata address to object.
 */
using System;
using System.Collections.Generic;


namespace LuaInterface
{
    /// <summary>
    /// Holds no instance state: every member is static, and all per-call data lives on the Lua
    /// stack passed in as L, so the callbacks can be registered once and shared by every Mesh value
    /// on the Lua side.
    /// </summary>
    public class LuaMesh
    {
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, not a copy of its contents, keyed by a
        /// userdata address widened to long. get_isnil reads it directly so that a missing entry
        /// can be reported as nil instead of going through the erroring guard the other callbacks
        /// use.
        /// </summary>
        public static readonly Dictionary<long, System.Object> objs = LuaStatic.objs;

        /// <summary>
        /// Getter for isReadable: pushes a Lua boolean and returns 1, the number of results left on
        /// the stack. All callbacks except Mesh and get_isnil open with this same guard: when
        /// argument 1 does not resolve to a Mesh, a traceback tagged "nullobj call" is produced and
        /// lua_error is raised before the mesh is touched.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isReadable(IntPtr L)
        {
            // The as-cast gives null both when GetObj returns null and when it returns an object
            // of another type, so both cases take the error branch below.
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                // In the Lua C API lua_error does not return normally, so in the usual case the
                // return statement after it is not reached.
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.isReadable);
            return 1;
        }

        /// <summary>
        /// Getter for vertices: builds a new Lua array of Vector3 values and returns it as the
        /// single result. For a mesh with three vertices the table ends as {[1]=v0,[2]=v1,[3]=v2};
        /// a mesh with no vertices gives an empty table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_vertices(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // n is the 1-based Lua key of the element being stored, so it is incremented before
            // use: the first vertex gets key 1.
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 vector in obj.vertices)
            {
                // The value is pushed before its key, so the stack is table, value, key after the
                // next two lines and the key has to be moved down.
                LuaStatic.WriteVector3ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                // Swaps the top two slots, giving table, key, value, the order lua_settable
                // expects.
                LuaDLL.lua_insert(L, -2);
                // Stores table[key] = value and pops both, leaving the table back on top for the
                // next element and, after the loop, as the returned value.
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for vertices: expects the mesh at argument 1 and a Lua array at argument 2, reads
        /// elements 1 through #t as Vector3 into a list, and assigns the mesh only after every
        /// element has been read.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_vertices(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector3> list = new List<UnityEngine.Vector3>();
            // lua_objlen applies the Lua length operator; for {a,b,c} num is 3 and the loop
            // fetches keys 1, 2 and 3. A table with no array part gives 0, so the mesh receives an
            // empty array.
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector3 val0 = default(UnityEngine.Vector3);
                {
                    UnityEngine.Vector3 val1 = default(UnityEngine.Vector3);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    // Index -2 names the table only while it is the topmost value once the key is
                    // pushed, so this relies on the setter being called with exactly the mesh and
                    // the table; any extra argument would sit in between.
                    LuaDLL.lua_gettable(L, -2);
				    // ReadVector3FromLua converts the element now on top of the stack; val1 and
				    // val0 only carry that one value into the list.
				    val1 = (LuaStatic.ReadVector3FromLua(L, -1));
				    val0 = (val1);
                }
                // Pops the fetched element so the stack returns to mesh, table before the next
                // pass; without it each iteration would push one more value and -2 would stop
                // pointing at the table.
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            // The whole vertices array is replaced by a fresh array of exactly num elements, so a
            // shorter table shrinks the vertex list.
            obj.vertices = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for normals: the same key-swap walk as get_vertices over obj.normals, one Vector3
        /// per 1-based slot, empty when the mesh has none.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_normals(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 vector in obj.normals)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for normals: reads Vector3 elements 1 through #t from the table at argument 2
        /// with the same two-argument stack layout as set_vertices and assigns the collected array
        /// to obj.normals in one step.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_normals(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector3> list = new List<UnityEngine.Vector3>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector3 val0 = default(UnityEngine.Vector3);
                {
                    UnityEngine.Vector3 val1 = default(UnityEngine.Vector3);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    // As in set_vertices, the element read here was fetched with relative index
				    // -2, so the table must still be the topmost argument.
				    val1 = (LuaStatic.ReadVector3FromLua(L, -1));
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.normals = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for tangents: pushes each one as a four-component vector through
        /// WriteVector4ToLua, stored at keys 1, 2, 3 and so on.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tangents(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector4 vector in obj.tangents)
            {
                LuaStatic.WriteVector4ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for tangents: reads Vector4 values from the table at argument 2; the explicit
        /// cast turns whatever ReadVector4FromLua returns into a UnityEngine.Vector4 before it is
        /// stored.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tangents(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector4> list = new List<UnityEngine.Vector4>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector4 val0 = default(UnityEngine.Vector4);
                {
                    UnityEngine.Vector4 val1 = default(UnityEngine.Vector4);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    val1 = ((UnityEngine.Vector4)LuaStatic.ReadVector4FromLua(L, -1));
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            // Replaces the whole tangent array; fewer entries than before shrink it and an empty
            // table leaves none.
            obj.tangents = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for uv: writes each Vector2 with WriteVector2ToLua into a new 1-based table that
        /// becomes the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uv(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector2 vector in obj.uv)
            {
                LuaStatic.WriteVector2ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for uv: collects Vector2 values from the table at argument 2, which must be the
        /// last argument because elements are fetched with index -2, and assigns them to obj.uv as
        /// one array.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uv(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> list = new List<UnityEngine.Vector2>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector2 val0 = default(UnityEngine.Vector2);
                {
                    UnityEngine.Vector2 val1 = default(UnityEngine.Vector2);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    val1 = ((UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, -1));
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.uv = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for uv2: the same Vector2 table walk as get_uv, applied to the separate uv2
        /// property.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uv2(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector2 vector in obj.uv2)
            {
                LuaStatic.WriteVector2ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for uv2: reads the table at argument 2 into a Vector2 array and replaces obj.uv2
        /// with it; the stack rule of set_uv applies unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uv2(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> list = new List<UnityEngine.Vector2>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector2 val0 = default(UnityEngine.Vector2);
                {
                    UnityEngine.Vector2 val1 = default(UnityEngine.Vector2);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    val1 = ((UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, -1));
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.uv2 = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for uv1: another Vector2 channel, returned as a new 1-based table built element
        /// by element.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_uv1(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector2 vector in obj.uv1)
            {
                LuaStatic.WriteVector2ToLua(L, vector);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for uv1: assigns obj.uv1 from the table at argument 2 once all elements have been
        /// read.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_uv1(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Vector2> list = new List<UnityEngine.Vector2>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
			    UnityEngine.Vector2 val0 = default(UnityEngine.Vector2);
                {
                    UnityEngine.Vector2 val1 = default(UnityEngine.Vector2);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    val1 = ((UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, -1));
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.uv1 = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for bounds: the Bounds struct is pushed through addGameObject2Lua under the type
        /// name "Bounds", so Lua receives a wrapped value rather than a table of numbers.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bounds(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.bounds, "Bounds");
            return 1;
        }

        /// <summary>
        /// Setter for bounds: nil at argument 2 resets the bounds to default(Bounds), a zero center
        /// and zero size. Any other value is fetched with Funcs.GetObj and unboxed, which throws
        /// InvalidCastException when the stored object is not a Bounds.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bounds(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2) == false)
            {
                obj.bounds = (UnityEngine.Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.bounds = default(UnityEngine.Bounds);
            }
            return 0;
        }

        /// <summary>
        /// Getter for colors: each Color is wrapped with addGameObject2Lua as "Color" rather than
        /// converted to numbers, then stored at key n with the same key-swap as the vector getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_colors(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Color val in obj.colors)
            {
                LuaStatic.addGameObject2Lua(L, val, "Color");
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for colors: unlike the vector setters, each element is nil-checked. A nil slot
        /// becomes default(Color), all four components zero; any other value is fetched with
        /// Funcs.GetObj and unboxed to Color.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_colors(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Color> list = new List<UnityEngine.Color>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                UnityEngine.Color val0 = default(UnityEngine.Color);
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // Keeping nil slots as zeroed entries means the resulting array always has exactly
                // num elements, so positions line up with the Lua keys.
                if (LuaDLL.lua_isnil(L, -1) == false)
                {
                    val0 = (UnityEngine.Color)Funcs.GetObj(L, -1);
                }
                else
                {
                    val0 = default(UnityEngine.Color);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.colors = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for colors32: wraps each Color32 under the type name "Color32" and stores it at
        /// the next 1-based key.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_colors32(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Color32 val in obj.colors32)
            {
                LuaStatic.addGameObject2Lua(L, val, "Color32");
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for colors32: nil entries become default(Color32), all channels 0; other entries
        /// are unboxed from Funcs.GetObj, and the stack layout matches set_colors.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_colors32(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Color32> list = new List<UnityEngine.Color32>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                UnityEngine.Color32 val0 = default(UnityEngine.Color32);
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if (LuaDLL.lua_isnil(L, -1) == false)
                {
                    val0 = (UnityEngine.Color32)Funcs.GetObj(L, -1);
                }
                else
                {
                    val0 = default(UnityEngine.Color32);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.colors32 = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for triangles: pushes the flat index list as Lua integers, three entries per
        /// triangle. For one triangle over vertices 0, 1 and 2 the result is {0,1,2}: the stored
        /// values stay 0-based while the table keys start at 1.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_triangles(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (int val in obj.triangles)
            {
                LuaDLL.lua_pushinteger(L, val);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for triangles: builds an int array from the table at argument 2; lua_tointeger
        /// turns any element that is neither a number nor a numeric string into 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_triangles(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<int> list = new List<int>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                int val0 = (int)(0);
                {
                    int val1 = (int)(0);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
				    val1 = LuaDLL.lua_tointeger(L, -1);
				    val0 = (val1);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            // Unity checks these indices against the current vertex count, so vertices need to be
            // assigned before triangles that reference them.
            obj.triangles = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for vertexCount: pushes the count as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_vertexCount(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.vertexCount);
            return 1;
        }

        /// <summary>
        /// Getter for subMeshCount: pushes the number of submeshes as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_subMeshCount(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.subMeshCount);
            return 1;
        }

        /// <summary>
        /// Setter for subMeshCount: argument 2 goes through lua_tointeger, so a nil or non-numeric
        /// value sets the count to 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_subMeshCount(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.subMeshCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Getter for boneWeights: each BoneWeight is wrapped under the type name "BoneWeight" and
        /// placed at the next 1-based key of a new table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_boneWeights(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.BoneWeight val in obj.boneWeights)
            {
                LuaStatic.addGameObject2Lua(L, val, "BoneWeight");
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for boneWeights: nil slots become default(BoneWeight) and other slots are unboxed
        /// from Funcs.GetObj; elements are fetched with -2, so the table must be the last argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_boneWeights(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.BoneWeight> list = new List<UnityEngine.BoneWeight>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                UnityEngine.BoneWeight val0 = default(UnityEngine.BoneWeight);
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if (LuaDLL.lua_isnil(L, -1) == false)
                {
                    val0 = (UnityEngine.BoneWeight)Funcs.GetObj(L, -1);
                }
                else
                {
                    val0 = default(UnityEngine.BoneWeight);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.boneWeights = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for bindposes: each Matrix4x4 is wrapped under "Matrix4x4", giving one table
        /// entry per bind pose.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bindposes(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Matrix4x4 val in obj.bindposes)
            {
                LuaStatic.addGameObject2Lua(L, val, "Matrix4x4");
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Setter for bindposes: a nil slot becomes default(Matrix4x4), every element zero, which
        /// is not the identity matrix; other slots are unboxed from Funcs.GetObj.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bindposes(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<UnityEngine.Matrix4x4> list = new List<UnityEngine.Matrix4x4>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                UnityEngine.Matrix4x4 val0 = default(UnityEngine.Matrix4x4);
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if (LuaDLL.lua_isnil(L, -1) == false)
                {
                    val0 = (UnityEngine.Matrix4x4)Funcs.GetObj(L, -1);
                }
                else
                {
                    val0 = default(UnityEngine.Matrix4x4);
                }
                LuaDLL.lua_pop(L, 1);
                list.Add(val0);
            }
            obj.bindposes = list.ToArray();
            return 0;
        }

        /// <summary>
        /// Getter for blendShapeCount: pushes the number of blend shapes as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_blendShapeCount(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.blendShapeCount);
            return 1;
        }

        /// <summary>
        /// Clear with a flag: lua_toboolean makes nil, false or a missing argument 2 false and any
        /// other value true, and that flag goes straight to Mesh.Clear. The parameterless overload
        /// is Clear_2, kept under a separate name because one Lua key holds one function.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Clear(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool arg = false;
            arg = LuaDLL.lua_toboolean(L, 2);

            obj.Clear(arg);

            return 0;
        }

        /// <summary>
        /// Parameterless Clear: needs only the mesh at argument 1 and ignores anything after it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Clear_2(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.Clear();

            return 0;
        }

        /// <summary>
        /// Forwards RecalculateBounds with no arguments and returns no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RecalculateBounds(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.RecalculateBounds();

            return 0;
        }

        /// <summary>
        /// Forwards RecalculateNormals with no arguments; nothing is pushed back to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RecalculateNormals(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.RecalculateNormals();

            return 0;
        }

        /// <summary>
        /// Forwards Optimize on the resolved mesh and returns no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Optimize(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.Optimize();

            return 0;
        }

        /// <summary>
        /// Argument 2 is the submesh index; the returned int array is copied into a new 1-based Lua
        /// table the same way get_triangles does.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTriangles(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);

            int[] ret = obj.GetTriangles(arg0);
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (int val in ret)
            {
                LuaDLL.lua_pushinteger(L, val);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Arguments: 2 the index table, 3 the submesh. Unlike the property setters, elements are
        /// fetched with the absolute index 2, because at that point the submesh argument and the
        /// pushed key both sit above the table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetTriangles(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] arg0 = null;
            {
                List<int> list = new List<int>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    int val0 = (int)(0);
                    {
                        int val1 = (int)(0);
                        LuaDLL.lua_pushinteger(L, i + 1);
                        // With the stack as mesh, table, submesh, key, the relative index -2 would
                        // be the submesh, so the absolute index 2 is what reaches the table here.
                        LuaDLL.lua_gettable(L, 2);
				        val1 = LuaDLL.lua_tointeger(L, -1);
				        val0 = (val1);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }
            int arg1 = 0;
            // The submesh index is read only after arg0 is complete; each loop pass pops its
            // element, so argument 3 is still at its original position.
            arg1 = LuaDLL.lua_tointeger(L, 3);

            obj.SetTriangles(arg0, arg1);

            return 0;
        }

        /// <summary>
        /// Argument 2 selects the submesh; its index array is returned as a new 1-based table of
        /// integers.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetIndices(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);

            int[] ret = obj.GetIndices(arg0);
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (int val in ret)
            {
                LuaDLL.lua_pushinteger(L, val);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Arguments: 2 the index table, 3 the topology as the integer value of MeshTopology, 4 the
        /// submesh. The table is read by absolute index, so the trailing arguments do not disturb
        /// it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetIndices(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] arg0 = null;
            {
                List<int> list = new List<int>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    int val0 = (int)(0);
                    {
                        int val1 = (int)(0);
                        LuaDLL.lua_pushinteger(L, i + 1);
                        LuaDLL.lua_gettable(L, 2);
				        val1 = LuaDLL.lua_tointeger(L, -1);
				        val0 = (val1);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }
            UnityEngine.MeshTopology arg1 = default(UnityEngine.MeshTopology);
            // The enum cast does no range check, so an integer outside the defined MeshTopology
            // members reaches SetIndices unchanged.
            arg1 = (UnityEngine.MeshTopology)LuaDLL.lua_tointeger(L, 3);
            int arg2 = 0;
            arg2 = LuaDLL.lua_tointeger(L, 4);

            obj.SetIndices(arg0, arg1, arg2);

            return 0;
        }

        /// <summary>
        /// Returns the submesh topology as its underlying integer, the same encoding SetIndices
        /// reads at argument 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTopology(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);

            UnityEngine.MeshTopology ret = obj.GetTopology(arg0);
            LuaDLL.lua_pushinteger(L, (int)ret);
            return 1;
        }

        /// <summary>
        /// Arguments: 2 the strip index table, read by absolute index, and 3 the submesh; the
        /// finished int array and the index are forwarded together.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetTriangleStrip(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int[] arg0 = null;
            {
                List<int> list = new List<int>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    int val0 = (int)(0);
                    {
                        int val1 = (int)(0);
                        LuaDLL.lua_pushinteger(L, i + 1);
                        LuaDLL.lua_gettable(L, 2);
				        val1 = LuaDLL.lua_tointeger(L, -1);
				        val0 = (val1);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }
            int arg1 = 0;
            arg1 = LuaDLL.lua_tointeger(L, 3);

            obj.SetTriangleStrip(arg0, arg1);

            return 0;
        }

        /// <summary>
        /// Argument 2 is the submesh; its strip indices come back as a new 1-based Lua table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetTriangleStrip(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);

            int[] ret = obj.GetTriangleStrip(arg0);
            int n = 0;
            LuaDLL.lua_newtable(L);
            foreach (int val in ret)
            {
                LuaDLL.lua_pushinteger(L, val);
                n += 1;
                LuaDLL.lua_pushnumber(L, n);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Three-flag CombineMeshes: argument 2 is a table of CombineInstance, nil entries become
        /// default(CombineInstance), and the booleans at 3 and 4 are forwarded positionally.
        /// CombineMeshes_2 and CombineMeshes_3 are the shorter overloads under their own names.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CombineMeshes(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] arg0 = null;
            {
                List<UnityEngine.CombineInstance> list = new List<UnityEngine.CombineInstance>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    UnityEngine.CombineInstance val0 = default(UnityEngine.CombineInstance);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    // Absolute index 2 is needed because the flag arguments sit above the table on
                    // the stack.
                    LuaDLL.lua_gettable(L, 2);
                    if (LuaDLL.lua_isnil(L, -1) == false)
                    {
                        val0 = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        val0 = default(UnityEngine.CombineInstance);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }
            bool arg1 = false;
            // A missing argument reads as false through lua_toboolean, so omitted flags are passed
            // as false rather than taking any default of the underlying method.
            arg1 = LuaDLL.lua_toboolean(L, 3);
            bool arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 4);

            obj.CombineMeshes(arg0, arg1, arg2);

            return 0;
        }

        /// <summary>
        /// Two-argument form: the same table conversion as CombineMeshes, with one boolean from
        /// argument 3.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CombineMeshes_2(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] arg0 = null;
            {
                List<UnityEngine.CombineInstance> list = new List<UnityEngine.CombineInstance>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    UnityEngine.CombineInstance val0 = default(UnityEngine.CombineInstance);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, 2);
                    if (LuaDLL.lua_isnil(L, -1) == false)
                    {
                        val0 = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        val0 = default(UnityEngine.CombineInstance);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }
            bool arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 3);

            obj.CombineMeshes(arg0, arg1);

            return 0;
        }

        /// <summary>
        /// Table-only form: converts argument 2 and calls the single-parameter CombineMeshes.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CombineMeshes_3(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.CombineInstance[] arg0 = null;
            {
                List<UnityEngine.CombineInstance> list = new List<UnityEngine.CombineInstance>();
                int num = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < num; i++)
                {
                    UnityEngine.CombineInstance val0 = default(UnityEngine.CombineInstance);
                    LuaDLL.lua_pushinteger(L, i + 1);
                    // Here the table is found at -2, which is argument 2 only while nothing
                    // follows it; this overload reads no further arguments.
                    LuaDLL.lua_gettable(L, -2);
                    if (LuaDLL.lua_isnil(L, -1) == false)
                    {
                        val0 = (UnityEngine.CombineInstance)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        val0 = default(UnityEngine.CombineInstance);
                    }
                    LuaDLL.lua_pop(L, 1);
                    list.Add(val0);
                };
                arg0 = list.ToArray();
            }

            obj.CombineMeshes(arg0);

            return 0;
        }

        /// <summary>
        /// Forwards MarkDynamic with no arguments and returns no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MarkDynamic(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.MarkDynamic();

            return 0;
        }

        /// <summary>
        /// Argument 2 is read with lua_toboolean and passed as the only parameter of
        /// UploadMeshData; a missing argument means false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UploadMeshData(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            bool arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);

            obj.UploadMeshData(arg0);

            return 0;
        }

        /// <summary>
        /// Argument 2 is the blend shape index as an integer; the name returned by the mesh is
        /// pushed as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetBlendShapeName(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = 0;
            arg0 = LuaDLL.lua_tointeger(L, 2);

            string ret = obj.GetBlendShapeName(arg0);
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        }

        /// <summary>
        /// Argument 2 is the blend shape name read with lua_tostring; the index found by the mesh
        /// is pushed as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetBlendShapeIndex(IntPtr L)
        {
            UnityEngine.Mesh obj = Funcs.GetObj(L, 1) as UnityEngine.Mesh;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string arg0 = null;
            arg0 = LuaDLL.lua_tostring(L, 2);

            int ret = obj.GetBlendShapeIndex(arg0);
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }

        /// <summary>
        /// Constructor callback: ignores its arguments, creates a new empty Mesh and pushes it
        /// wrapped under the type name "Mesh". It has no guard because there is no receiver to
        /// resolve.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Mesh(IntPtr L)
        {
            var obj = new UnityEngine.Mesh();
            LuaStatic.addGameObject2Lua(L, obj, "Mesh");
            return 1;
        }

        /// <summary>
        /// Reports whether argument 1 refers to a missing or destroyed Mesh without raising an
        /// error. The userdata address is the key into objs: an unknown address pushes true, and a
        /// known one pushes Unity's == null result, which is also true for a destroyed object.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UnityEngine.Mesh gameobject = null;
            System.Object obj = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj))
            {
                // The direct cast throws InvalidCastException if the entry holds some other type,
                // so this callback works only when reached through Mesh userdata.
                gameobject = (UnityEngine.Mesh)obj;
                LuaDLL.lua_pushboolean(L, gameobject == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }


        /// <summary>
        /// Builds the method table for Mesh: each callback is pushed and stored under its own name
        /// with setfield(-2), which pops the function and keeps the table on top. The method leaves
        /// the Lua stack at the height it found it.
        /// </summary>
        public static void Register(IntPtr L)
        {

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_isReadable);
            LuaDLL.lua_setfield(L, -2, "get_isReadable");
            LuaDLL.lua_pushstdcallcfunction(L, get_vertices);
            LuaDLL.lua_setfield(L, -2, "get_vertices");
            LuaDLL.lua_pushstdcallcfunction(L, set_vertices);
            LuaDLL.lua_setfield(L, -2, "set_vertices");
            LuaDLL.lua_pushstdcallcfunction(L, get_normals);
            LuaDLL.lua_setfield(L, -2, "get_normals");
            LuaDLL.lua_pushstdcallcfunction(L, set_normals);
            LuaDLL.lua_setfield(L, -2, "set_normals");
            LuaDLL.lua_pushstdcallcfunction(L, get_tangents);
            LuaDLL.lua_setfield(L, -2, "get_tangents");
            LuaDLL.lua_pushstdcallcfunction(L, set_tangents);
            LuaDLL.lua_setfield(L, -2, "set_tangents");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv);
            LuaDLL.lua_setfield(L, -2, "get_uv");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv);
            LuaDLL.lua_setfield(L, -2, "set_uv");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv2);
            LuaDLL.lua_setfield(L, -2, "get_uv2");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv2);
            LuaDLL.lua_setfield(L, -2, "set_uv2");
            LuaDLL.lua_pushstdcallcfunction(L, get_uv1);
            LuaDLL.lua_setfield(L, -2, "get_uv1");
            LuaDLL.lua_pushstdcallcfunction(L, set_uv1);
            LuaDLL.lua_setfield(L, -2, "set_uv1");
            LuaDLL.lua_pushstdcallcfunction(L, get_bounds);
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_bounds);
            LuaDLL.lua_setfield(L, -2, "set_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_colors);
            LuaDLL.lua_setfield(L, -2, "get_colors");
            LuaDLL.lua_pushstdcallcfunction(L, set_colors);
            LuaDLL.lua_setfield(L, -2, "set_colors");
            LuaDLL.lua_pushstdcallcfunction(L, get_colors32);
            LuaDLL.lua_setfield(L, -2, "get_colors32");
            LuaDLL.lua_pushstdcallcfunction(L, set_colors32);
            LuaDLL.lua_setfield(L, -2, "set_colors32");
            LuaDLL.lua_pushstdcallcfunction(L, get_triangles);
            LuaDLL.lua_setfield(L, -2, "get_triangles");
            LuaDLL.lua_pushstdcallcfunction(L, set_triangles);
            LuaDLL.lua_setfield(L, -2, "set_triangles");
            LuaDLL.lua_pushstdcallcfunction(L, get_vertexCount);
            LuaDLL.lua_setfield(L, -2, "get_vertexCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_subMeshCount);
            LuaDLL.lua_setfield(L, -2, "get_subMeshCount");
            LuaDLL.lua_pushstdcallcfunction(L, set_subMeshCount);
            LuaDLL.lua_setfield(L, -2, "set_subMeshCount");
            LuaDLL.lua_pushstdcallcfunction(L, get_boneWeights);
            LuaDLL.lua_setfield(L, -2, "get_boneWeights");
            LuaDLL.lua_pushstdcallcfunction(L, set_boneWeights);
            LuaDLL.lua_setfield(L, -2, "set_boneWeights");
            LuaDLL.lua_pushstdcallcfunction(L, get_bindposes);
            LuaDLL.lua_setfield(L, -2, "get_bindposes");
            LuaDLL.lua_pushstdcallcfunction(L, set_bindposes);
            LuaDLL.lua_setfield(L, -2, "set_bindposes");
            LuaDLL.lua_pushstdcallcfunction(L, get_blendShapeCount);
            LuaDLL.lua_setfield(L, -2, "get_blendShapeCount");
            LuaDLL.lua_pushstdcallcfunction(L, Clear);
            LuaDLL.lua_setfield(L, -2, "Clear");
            LuaDLL.lua_pushstdcallcfunction(L, Clear_2);
            LuaDLL.lua_setfield(L, -2, "Clear_2");
            LuaDLL.lua_pushstdcallcfunction(L, RecalculateBounds);
            LuaDLL.lua_setfield(L, -2, "RecalculateBounds");
            LuaDLL.lua_pushstdcallcfunction(L, RecalculateNormals);
            LuaDLL.lua_setfield(L, -2, "RecalculateNormals");
            LuaDLL.lua_pushstdcallcfunction(L, Optimize);
            LuaDLL.lua_setfield(L, -2, "Optimize");
            LuaDLL.lua_pushstdcallcfunction(L, GetTriangles);
            LuaDLL.lua_setfield(L, -2, "GetTriangles");
            LuaDLL.lua_pushstdcallcfunction(L, SetTriangles);
            LuaDLL.lua_setfield(L, -2, "SetTriangles");
            LuaDLL.lua_pushstdcallcfunction(L, GetIndices);
            LuaDLL.lua_setfield(L, -2, "GetIndices");
            LuaDLL.lua_pushstdcallcfunction(L, SetIndices);
            LuaDLL.lua_setfield(L, -2, "SetIndices");
            LuaDLL.lua_pushstdcallcfunction(L, GetTopology);
            LuaDLL.lua_setfield(L, -2, "GetTopology");
            LuaDLL.lua_pushstdcallcfunction(L, SetTriangleStrip);
            LuaDLL.lua_setfield(L, -2, "SetTriangleStrip");
            LuaDLL.lua_pushstdcallcfunction(L, GetTriangleStrip);
            LuaDLL.lua_setfield(L, -2, "GetTriangleStrip");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes_2);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes_2");
            LuaDLL.lua_pushstdcallcfunction(L, CombineMeshes_3);
            LuaDLL.lua_setfield(L, -2, "CombineMeshes_3");
            LuaDLL.lua_pushstdcallcfunction(L, MarkDynamic);
            LuaDLL.lua_setfield(L, -2, "MarkDynamic");
            LuaDLL.lua_pushstdcallcfunction(L, UploadMeshData);
            LuaDLL.lua_setfield(L, -2, "UploadMeshData");
            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeName);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeName");
            LuaDLL.lua_pushstdcallcfunction(L, GetBlendShapeIndex);
            LuaDLL.lua_setfield(L, -2, "GetBlendShapeIndex");
            LuaDLL.lua_pushstdcallcfunction(L, Mesh);
            LuaDLL.lua_setfield(L, -2, "Mesh");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a callback of
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            // Duplicates the table so that setglobal consumes the copy and the original stays on
            // the stack for the __index step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtMesh");



            //create mtp (a metatable)
            LuaDLL.lua_newtable(L);

            //copy mt to mtp
            LuaDLL.lua_pushvalue(L, -2);
            // Sets mtpMesh.__index to mtMesh, so any value whose metatable is mtpMesh looks up
            // keys it lacks, such as the method names above, in mtMesh.
            LuaDLL.lua_setfield(L, -2, "__index");

            // Pops the new table into the global mtpMesh; the pop that follows removes mtMesh,
            // returning the stack to its starting height.
            LuaDLL.lua_setglobal(L, "mtpMesh");

            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, since it fetches the global mtMesh, and needs the global
        /// mtpObject to be set, because that table becomes mtMesh's metatable; keys missing from
        /// mtMesh then follow whatever __index mtpObject defines.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtMesh"); //mt

            LuaDLL.lua_getglobal(L, "mtpObject");//mt mtp
            // Pops mtpObject and attaches it as mtMesh's metatable, leaving only mt on the stack.
            LuaDLL.lua_setmetatable(L, -2);//mt

            // t carries the type name "Mesh" and LuaStatic.GameObjectGC under the key __gc.
            LuaDLL.lua_newtable(L);//mt t            
            LuaDLL.lua_pushstring(L, "Mesh");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            //metas

            LuaDLL.lua_newtable(L);    //mt t metas
            // The stack is now mt, t, metas, createcstable. Each pushvalue(-4) reaches four slots
            // down, which after every push is the next value up, so the call receives mt, t and
            // metas in that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);//pusht
            LuaDLL.lua_pushvalue(L, -4);//push metas
            LuaDLL.lua_pushvalue(L, -4);//push mt
            // Calls createcstable with three arguments and no results; on success only mt, t and
            // metas remain.
            LuaDLL.lua_pcall(L, 3, 0, 0);//mt t metas 
            // Makes metas the metatable of t and pops metas, leaving mt and t.
            LuaDLL.lua_setmetatable(L, -2);//mt t

            // Publishes t as the global Mesh and pops it; the final pop drops mt so the stack ends
            // where it began.
            LuaDLL.lua_setglobal(L, "Mesh");

            LuaDLL.lua_pop(L, 1);
        }
    }
}
