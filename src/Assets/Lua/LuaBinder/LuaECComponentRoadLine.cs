/*
 * Exposes an ECComponentRoadLine's list of points and three of its methods to Lua, using the same
 * slot-1 object lookup, error path and Register/SetMtLink scheme as the other binders. The points
 * list travels between C# and Lua as a 1-based Lua array of vectors, converted one element at a
 * time by LuaStatic's Vector3 helpers.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    public class LuaECComponentRoadLine
    {
        /// <summary>
        /// This is the LuaStatic.objs dictionary itself, not a copy.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Builds a fresh 1-based Lua array on each call. For each point, the vector is pushed and
        /// then its index; lua_insert(-2) puts the index under the vector, and lua_settable(-3)
        /// stores t[index] = vector and pops both. With three points this gives {p0, p1, p2} at
        /// keys 1 to 3, and with no points an empty table. The steps rely on WriteVector3ToLua
        /// leaving exactly one value on the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_points(IntPtr L)
        {
            ECComponentRoadLine obj = Funcs.GetObj(L, 1) as ECComponentRoadLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int index = 0;
            LuaDLL.lua_newtable(L);foreach (var it in obj.points)
            {
                LuaStatic.WriteVector3ToLua(L, it);++index;LuaDLL.lua_pushnumber(L, index);LuaDLL.lua_insert(L, -2);LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Replaces the list with a new one rather than appending to it. For set_points(obj, {a,
        /// b}), lua_objlen gives 2 and t[1] and t[2] are read, so points becomes [a, b]. A nil or
        /// non-table argument gives length 0 and leaves an empty list.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_points(IntPtr L)
        {
            ECComponentRoadLine obj = Funcs.GetObj(L, 1) as ECComponentRoadLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.points = new System.Collections.Generic.List<UnityEngine.Vector3>(); int length = LuaDLL.lua_objlen(L, 2); for (int i = 0; i < length; ++i){UnityEngine.Vector3 elem, readValue; readValue = default(UnityEngine.Vector3);elem = readValue; LuaDLL.lua_pushinteger(L, i + 1);
                // lua_objlen reads slot 2 but this lookup reads -2, so the table must be the last
                // argument; lua_gettable swaps the pushed key for t[i + 1].
                LuaDLL.lua_gettable(L, -2);
                UnityEngine.Vector3 defaultValue; defaultValue = default(UnityEngine.Vector3);readValue = defaultValue;
                readValue = LuaStatic.ReadVector3FromLua(L, -1);elem = readValue;
                // Pops the element so the table is back at -2 for the next index.
                LuaDLL.lua_pop(L, 1);
                obj.points.Add(elem);
                }
            return 0;
        }

        #region Methods

        /// <summary>
        /// Draw and ClearPoints forward directly to the component and push nothing back.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Draw(IntPtr L)
        {
            ECComponentRoadLine obj = Funcs.GetObj(L, 1) as ECComponentRoadLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.Draw();
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ClearPoints(IntPtr L)
        {
            ECComponentRoadLine obj = Funcs.GetObj(L, 1) as ECComponentRoadLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ClearPoints();
            return 0;
        }

        /// <summary>
        /// The vector is read from slot 2 by LuaStatic.ReadVector3FromLua and passed to addPoint.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int addPoint(IntPtr L)
        {
            ECComponentRoadLine obj = Funcs.GetObj(L, 1) as ECComponentRoadLine;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            
            UnityEngine.Vector3 pos; UnityEngine.Vector3 readValue; readValue = default(UnityEngine.Vector3);pos = readValue;
            
            UnityEngine.Vector3 defaultValue; defaultValue = default(UnityEngine.Vector3);readValue = defaultValue;
            
            
            readValue = LuaStatic.ReadVector3FromLua(L, 2);pos = readValue;
            obj.addPoint(pos);
            return 0;
        }

        #endregion

        #region Create

        /// <summary>
        /// Pushes true when slot 1's userdata address has no entry in objs or its entry is null,
        /// and false otherwise.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr p = LuaDLL.lua_touserdata(L, 1);
            ECComponentRoadLine obj = null;
            object ostr = null;
            if (objs.TryGetValue(p.ToInt64(), out ostr))
            {
                obj = (ECComponentRoadLine)ostr;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Publishes the callback table as mtECComponentRoadLine and a proxy whose __index points
        /// to it as mtpECComponentRoadLine; "unbind" goes to LuaStatic.removeGameObjectFrameCache.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_points);
            LuaDLL.lua_setfield(L, -2, "get_points");
            LuaDLL.lua_pushstdcallcfunction(L, set_points);
            LuaDLL.lua_setfield(L, -2, "set_points");
            LuaDLL.lua_pushstdcallcfunction(L, Draw);
            LuaDLL.lua_setfield(L, -2, "Draw");
            LuaDLL.lua_pushstdcallcfunction(L, ClearPoints);
            LuaDLL.lua_setfield(L, -2, "ClearPoints");
            LuaDLL.lua_pushstdcallcfunction(L, addPoint);
            LuaDLL.lua_setfield(L, -2, "addPoint");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtECComponentRoadLine");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpECComponentRoadLine");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs Register and MonoBehaviour's Register to have run. It chains the callback table to
        /// mtpMonoBehaviour, builds the name/__gc table, hands the three tables to createcstable,
        /// and publishes the name/__gc table as the global ECComponentRoadLine.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtECComponentRoadLine");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "ECComponentRoadLine");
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
            LuaDLL.lua_setglobal(L, "ECComponentRoadLine");
            LuaDLL.lua_pop(L, 1);
        }

        #endregion
    }
}
