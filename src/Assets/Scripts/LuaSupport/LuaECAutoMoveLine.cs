/*
 * Exposes ECAutoMoveLine to Lua as static lua_CFunction callbacks that read their arguments from
 * the Lua stack and push their results back onto it. Each callback takes the target object from
 * stack slot 1 and raises a Lua error when that slot does not hold an ECAutoMoveLine; otherwise it
 * reads values from slot 2 onward or pushes a result. Register gathers the callbacks into a method
 * table, published as the global mtECAutoMoveLine, and into a proxy mtpECAutoMoveLine whose
 * __index points at it. SetMtLink runs later, once Register has run for this type and for
 * MonoBehaviour. It chains the method table to mtpMonoBehaviour and creates the global
 * ECAutoMoveLine class table through the Lua function createcstable.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;

    public class LuaECAutoMoveLine
    {
        /// <summary>
        /// Holds the same dictionary instance as LuaStatic.objs, not a copy, so get_isnil looks up
        /// the entries LuaStatic keeps, keyed by a userdata pointer read as a long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Self sits at stack index 1, as in a colon call from Lua. The int returned is the number
        /// of results left on the Lua stack, here one number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_lineWidth(IntPtr L)
        {
            // The as-cast turns both a missing object and an object of another type into null, so
            // both cases take the error path below.
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                // Reports "nullobj call" together with a traceback, then lua_error raises it as a
                // Lua error in the calling script.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.lineWidth);
            return 1;
        }

        /// <summary>
        /// The new value is at index 2. lua_tonumber yields 0 for anything that is neither a number
        /// nor a numeric string, so passing nil sets lineWidth to 0. Returns 0 because nothing is
        /// pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_lineWidth(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Lua numbers are doubles and are narrowed to float here, so 0.1 is stored as the
            // nearest float, 0.100000001.
            obj.lineWidth = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_posStart(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // LuaStatic does the Vector3 marshalling, so the Lua-side shape of the value is
            // decided there, as it is for posEnd.
            LuaStatic.WriteVector3ToLua(L, obj.posStart);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_posStart(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 tmp;
            tmp = default(UnityEngine.Vector3);
            // ReadVector3FromLua parses slot 2, and its result replaces the default assigned just
            // above.
            tmp = LuaStatic.ReadVector3FromLua(L, 2);
            obj.posStart = tmp;
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_posEnd(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.WriteVector3ToLua(L, obj.posEnd);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_posEnd(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 tmp;
            tmp = default(UnityEngine.Vector3);
            tmp = LuaStatic.ReadVector3FromLua(L, 2);
            obj.posEnd = tmp;
            return 0;
        }

        /// <summary>
        /// Same pattern as lineWidth: the float field is pushed as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_segmentDist(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.segmentDist);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_segmentDist(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Non-numeric input stores 0, as it does in set_lineWidth.
            obj.segmentDist = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_segmentSolid(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.segmentSolid);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_segmentSolid(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Double-to-float narrowing, as in set_lineWidth.
            obj.segmentSolid = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        /// <summary>
        /// Forwards to ECAutoMoveLine.Build with no arguments and pushes nothing back.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Build(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.Build();
            return 0;
        }

        /// <summary>
        /// x and y come from slots 2 and 3. A missing argument reads as 0, so SetStart(5) from Lua
        /// passes (5, 0).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetStart(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float x = 0f;
            x = (float)LuaDLL.lua_tonumber(L, 2);
            float y = 0f;
            y = (float)LuaDLL.lua_tonumber(L, 3);
            obj.SetStart((float)x, (float)y);
            return 0;
        }

        /// <summary>
        /// Same argument handling as SetStart, applied to the end point.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetEnd(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float x = 0f;
            x = (float)LuaDLL.lua_tonumber(L, 2);
            float y = 0f;
            y = (float)LuaDLL.lua_tonumber(L, 3);
            obj.SetEnd((float)x, (float)y);
            return 0;
        }

        /// <summary>
        /// Calls the SetLineWidth method instead of writing the field the way set_lineWidth does.
        /// The two are separate Lua entries and need not behave alike.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetLineWidth(IntPtr L)
        {
            ECAutoMoveLine obj = Funcs.GetObj(L, 1) as ECAutoMoveLine;
            if (null == obj)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            float w = 0f;
            w = (float)LuaDLL.lua_tonumber(L, 2);
            obj.SetLineWidth((float)w);
            return 0;
        }

        /// <summary>
        /// Reports whether the Lua handle still maps to a live object. The userdata pointer in slot
        /// 1, read as a long, is the key into objs.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ud = LuaDLL.lua_touserdata(L, 1);
            ECAutoMoveLine cs_o = null;
            object o_;
            // No entry counts as nil, so true is pushed. When an entry is found, the comparison
            // uses ECAutoMoveLine's == operator, so an overload of it decides what counts as null.
            if (objs.TryGetValue(ud.ToInt64(), out o_))
            {
                cs_o = ((ECAutoMoveLine)o_);
                LuaDLL.lua_pushboolean(L, cs_o == null);
            } else {
                LuaDLL.lua_pushboolean(L, true);
            }

            return 1;
        }

        /// <summary>
        /// Builds the method table at the stack top. Each pushstdcallcfunction/setfield pair pops
        /// one function into that table under its key, leaving the table at -1.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lineWidth));
            LuaDLL.lua_setfield(L, -2, "get_lineWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lineWidth));
            LuaDLL.lua_setfield(L, -2, "set_lineWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_posStart));
            LuaDLL.lua_setfield(L, -2, "get_posStart");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_posStart));
            LuaDLL.lua_setfield(L, -2, "set_posStart");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_posEnd));
            LuaDLL.lua_setfield(L, -2, "get_posEnd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_posEnd));
            LuaDLL.lua_setfield(L, -2, "set_posEnd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_segmentDist));
            LuaDLL.lua_setfield(L, -2, "get_segmentDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_segmentDist));
            LuaDLL.lua_setfield(L, -2, "set_segmentDist");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_segmentSolid));
            LuaDLL.lua_setfield(L, -2, "get_segmentSolid");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_segmentSolid));
            LuaDLL.lua_setfield(L, -2, "set_segmentSolid");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Build));
            LuaDLL.lua_setfield(L, -2, "Build");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetStart));
            LuaDLL.lua_setfield(L, -2, "SetStart");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetEnd));
            LuaDLL.lua_setfield(L, -2, "SetEnd");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetLineWidth));
            LuaDLL.lua_setfield(L, -2, "SetLineWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to the shared LuaStatic.removeGameObjectFrameCache, not to a handler
            // written for this type.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated so that setglobal consumes the copy while the original stays
            // on the stack for the proxy step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECAutoMoveLine");
            // The proxy's __index is set to the method table, so any value given mtpECAutoMoveLine
            // as its metatable finds these functions by key. setglobal pops the proxy, and the
            // final pop drops the method table, leaving the stack as it was.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECAutoMoveLine");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads globals that Register sets, so Register must have run for this type and for
        /// MonoBehaviour first. With mtpMonoBehaviour as its metatable, the method table passes
        /// missing keys on to MonoBehaviour's methods.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECAutoMoveLine");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // After the next steps the stack holds the method table, the class table (with name
            // and __gc set) and a new empty table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECAutoMoveLine");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue -4 reaches one slot deeper because the previous push shifted the
            // stack by one. createcstable therefore receives the method table, the class table and
            // the empty table, in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable with three arguments and zero results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table, as left by createcstable, becomes the class table's metatable. The
            // class table is then published as the global ECAutoMoveLine.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "ECAutoMoveLine");

            // Removes the method table fetched at the start, so the stack ends as it began.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
