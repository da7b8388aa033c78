/*
 * Exposes a plane-line component to Lua as a table of C functions. The table holds accessors for
 * the component's per-instance points array and for the static matPaths array shared by all
 * instances. It also holds pass-throughs to Draw, CreatePoints, ClearPoints and SetPoints. Each
 * instance call resolves the component from argument 1 through Funcs.GetObj and raises a Lua error
 * when that yields nothing of this type. Arrays cross the boundary as 1-based Lua sequence tables
 * in both directions. Register must run before SetMtLink, which reads the global method table that
 * Register stores and chains it to the MonoBehaviour one.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LuaECComponetPlaneLine
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, keyed by userdata address, so
        /// entries added elsewhere are what get_isnil sees here.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_points(IntPtr L)
        {
            // Slot 1 holds the Lua-side handle; any value that does not resolve to this component
            // type takes the error branch.
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // num is bumped before it is used as a key, so keys start at 1 as Lua sequences
            // expect: three points become entries 1, 2 and 3.
            int num = 0;
            LuaDLL.lua_newtable(L);
            foreach (Vector3 vector in obj.points)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                // After the element is pushed, its key is pushed and moved beneath it, giving
                // table, key, value. lua_settable at -3 stores the pair and pops both, leaving
                // only the table as the single return value.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_points(IntPtr L)
        {
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            List<Vector3> list = new List<Vector3>();
            // Length of the table in argument 2; an empty table gives 0 and assigns an empty
            // array.
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                Vector3 vector;
                Vector3 vector2;
                vector2 = new Vector3();
                vector = vector2;
                LuaDLL.lua_pushinteger(L, i + 1);
                // Index -2 is the slot just below the pushed key, so the table must be the topmost
                // stack value; the loop reads t[1] through t[n] in order.
                LuaDLL.lua_gettable(L, -2);
                Vector3 vector3;
                vector3 = new Vector3();
                vector2 = vector3;
                vector2 = LuaStatic.ReadVector3FromLua(L, -1);
                vector = vector2;
                // Popping the read value puts the table back on top for the next lookup at -2.
                LuaDLL.lua_pop(L, 1);
                list.Add(vector);
            }
            // The component receives a newly built array rather than having its existing one
            // filled.
            obj.points = list.ToArray();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_matPaths(IntPtr L)
        {
            // matPaths is static, so no component is read from the stack and every instance sees
            // the same result.
            int num = 0;
            LuaDLL.lua_newtable(L);
            foreach (string str in ECComponetPlaneLine.matPaths)
            {
                LuaDLL.lua_pushstring(L, str);
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_matPaths(IntPtr L)
        {
            List<string> list = new List<string>();
            // With no instance argument the table is argument 1, and the -2 lookup below also
            // needs it on top, so exactly one argument is expected.
            int num = LuaDLL.lua_objlen(L, 1);
            for (int i = 0; i < num; i++)
            {
                string item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // lua_tostring also converts a number element to its text form, per the Lua API.
                item = LuaDLL.lua_tostring(L, -1);
                LuaDLL.lua_pop(L, 1);
                list.Add(item);
            }
            // Replaces the array shared by every instance.
            ECComponetPlaneLine.matPaths = list.ToArray();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Draw(IntPtr L)
        {
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Draw();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CreatePoints(IntPtr L)
        {
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The component's CreatePoints result is packed into a new 1-based sequence table, as
            // get_points does.
            Vector3[] vectorArray = obj.CreatePoints();
            int num = 0;
            LuaDLL.lua_newtable(L);
            foreach (Vector3 vector in vectorArray)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ClearPoints(IntPtr L)
        {
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ClearPoints();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetPoints(IntPtr L)
        {
            ECComponetPlaneLine obj = Funcs.GetObj(L, 1) as ECComponetPlaneLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Vector3[] pos = null;
            List<Vector3> list = new List<Vector3>();
            // Reads the table exactly as set_points does, but the array goes to the component's
            // SetPoints method instead of the field.
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                Vector3 vector;
                Vector3 vector2;
                vector2 = new Vector3();
                vector = vector2;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                Vector3 vector3;
                vector3 = new Vector3();
                vector2 = vector3;
                vector2 = LuaStatic.ReadVector3FromLua(L, -1);
                vector = vector2;
                LuaDLL.lua_pop(L, 1);
                list.Add(vector);
            }
            pos = list.ToArray();
            obj.SetPoints(pos);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The handle's userdata address, widened to long, is the lookup key into objs.
            IntPtr key = LuaDLL.lua_touserdata(L, 1);
            ECComponetPlaneLine line = null;
            object obj = null;
            if (objs.TryGetValue(key.ToInt64(), out obj))
            {
                line = (ECComponetPlaneLine) obj;
                // True when the stored entry is null, and true as well when no entry exists; an
                // entry of another type makes this hard cast throw.
                LuaDLL.lua_pushboolean(L, line == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Builds the method table on the stack one field at a time; unbind maps to
            // LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.get_points));
            LuaDLL.lua_setfield(L, -2, "get_points");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.set_points));
            LuaDLL.lua_setfield(L, -2, "set_points");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.get_matPaths));
            LuaDLL.lua_setfield(L, -2, "get_matPaths");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.set_matPaths));
            LuaDLL.lua_setfield(L, -2, "set_matPaths");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.Draw));
            LuaDLL.lua_setfield(L, -2, "Draw");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.CreatePoints));
            LuaDLL.lua_setfield(L, -2, "CreatePoints");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.ClearPoints));
            LuaDLL.lua_setfield(L, -2, "ClearPoints");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.SetPoints));
            LuaDLL.lua_setfield(L, -2, "SetPoints");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponetPlaneLine.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // setglobal consumes the duplicate, so the method table stays on the stack for the
            // __index wrapper below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponetPlaneLine");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // mtpECComponetPlaneLine is a table whose __index is the method table, so when used as
            // a metatable, lookups fall through to these functions. The pop drops the method
            // table, leaving the stack as it was.
            LuaDLL.lua_setglobal(L, "mtpECComponetPlaneLine");
            LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponetPlaneLine");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            // Giving the method table the MonoBehaviour wrapper as its metatable makes names
            // missing here resolve through the MonoBehaviour table, so both Register calls must
            // already have run.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponetPlaneLine");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // The stack is method table, name/__gc table, fresh table, createcstable. The three -4
            // copies push the method table, the name table and the fresh table in that order.
            // pcall passes them to createcstable and keeps no results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            LuaDLL.lua_setmetatable(L, -2);
            // lua_setmetatable has made the fresh table the metatable of the name/__gc table,
            // which becomes the global ECComponetPlaneLine. The last pop removes the method table.
            LuaDLL.lua_setglobal(L, "ECComponetPlaneLine");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
