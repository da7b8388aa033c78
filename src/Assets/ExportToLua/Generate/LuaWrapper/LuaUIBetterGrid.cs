/*
 * Exposes a UIBetterGrid component to Lua through static C callbacks. Each callback reads the
 * component from stack slot 1 via Funcs.GetObj, converts the remaining Lua arguments to C# values,
 * calls the matching member and pushes any result back. Register builds the callback table and
 * publishes it as the global mtUIBetterGrid, then makes it the __index of a proxy table published
 * as mtpUIBetterGrid. SetMtLink must run after this Register and after the MonoBehaviour wrapper
 * has published mtpMonoBehaviour, because it chains this table to that parent and creates the
 * UIBetterGrid global. get_isnil answers liveness checks from the shared objs map instead of
 * Funcs.GetObj.
 */
using System;

namespace LuaInterface
{
    using Object = UnityEngine.Object;
    using System.Collections.Generic;

    public class LuaUIBetterGrid
    {
        /// <summary>
        /// Same dictionary instance as LuaStatic.objs, keyed by the address of a Lua userdata as a
        /// long. get_isnil reads it directly, so a lookup miss is reported as nil instead of
        /// raising an error.
        /// </summary>
        static public readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Slot 1 must resolve to a UIBetterGrid; otherwise a traceback tagged "nullobj call" is
        /// produced and a Lua error raised before any member is touched, and every callback below
        /// opens with this same guard. On success one boolean is pushed, and the return value 1
        /// tells Lua how many results are on the stack.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int get_cullContent(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.cullContent);
            return 1;
        }

        /// <summary>
        /// Slot 2 is read with Lua truthiness: only nil, false or a missing argument give false, so
        /// a Lua 0 or an empty string sets cullContent to true. Returns 0 because nothing is
        /// pushed.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int set_cullContent(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.cullContent = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }
        /// <summary>
        /// A nil in slot 2 is passed on as a null Transform; any other value comes from
        /// Funcs.GetObj and is cast directly to Transform.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int Remove(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            obj.Remove(arg0);
            return 0;
        }
        /// <summary>
        /// lua_tointeger turns a missing or non-numeric slot 2 into 0. The integer is forwarded to
        /// RemoveAt unchanged, with no shift between Lua's 1-based arrays and the grid's own
        /// indexing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int RemoveAt(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = default(int);
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            obj.RemoveAt(arg0);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int RemoveAll(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.RemoveAll();
            return 0;
        }
        /// <summary>
        /// Slot 2 is the child (nil becomes null) and slot 3 a flag read with Lua truthiness, so
        /// leaving it out passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int AddChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            bool arg1 = default(bool);
            arg1 = LuaDLL.lua_toboolean(L, 3);
            obj.AddChild(arg0, arg1);
            return 0;
        }
        /// <summary>
        /// Slot 2 is the Transform to insert and slot 3 the position; a missing or non-numeric
        /// position becomes 0, and the value reaches InsertChild exactly as given.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int InsertChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            int arg1 = default(int);
            arg1 = (int)LuaDLL.lua_tointeger(L, 3);
            obj.InsertChild(arg0, arg1);
            return 0;
        }
        /// <summary>
        /// Expects a Lua sequence in slot 2 and copies entries 1..len into a Transform array in
        /// order, keeping nil entries as null elements. The reads index the table at -2 after
        /// pushing a key, which addresses slot 2 only while the table is the top of the stack, so
        /// the call must pass just the grid and the table.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int AddChildList(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform[] arg0 = null;
            List<UnityEngine.Transform> arg0_list = new System.Collections.Generic.List<UnityEngine.Transform>();
            // For a table with holes such as {a, nil, c} the length may be 3 or 1, since Lua may
            // report any border; entries past the reported length are not copied.
            int len = LuaDLL.lua_objlen(L, 2);

            for (int i = 0; i < len; i++)
            {
                UnityEngine.Transform glvar_arg0 = null;
                // The key is i+1 because Lua arrays start at 1 while the loop counter starts at 0;
                // gettable replaces the key with t[i+1].
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    glvar_arg0 = (UnityEngine.Transform)Funcs.GetObj(L, -1);
                }
                else
                {
                    glvar_arg0 = null;
                }
                // Popping the fetched value puts the table back on top, so -2 addresses it again
                // on the next pass.
                LuaDLL.lua_pop(L, 1);
                arg0_list.Add(glvar_arg0);
            }
            arg0 = arg0_list.ToArray();
            obj.AddChildList(arg0);
            return 0;
        }
        /// <summary>
        /// Slot 2 is the index, and an optional string in slot 3 overrides the type name handed to
        /// addGameObject2Lua. lua_isstring also accepts numbers, so a numeric slot 3 is converted
        /// to its string form and used as the name.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int GetChild(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int arg0 = default(int);
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            UnityEngine.Transform _r = obj.GetChild(arg0);
            // Without an override, the runtime class name of the returned object is used, e.g.
            // "RectTransform" when the child is one, not a fixed "Transform".
            string objType = (_r != null) ? _r.GetType().Name : string.Empty;
            if (LuaDLL.lua_isstring(L, 3))
            {
                objType = LuaDLL.lua_tostring(L, 3);
            }
            // A null result is sent with an empty type name, whatever slot 3 held.
            if (_r == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, _r, objType);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int GetChildListCount(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes the count reported by the grid as a Lua integer.
            int _r = obj.GetChildListCount();
            LuaDLL.lua_pushinteger(L, _r);
            return 1;
        }
        /// <summary>
        /// A nil slot 2 asks the grid for the index of null. Whatever integer GetIndex returns,
        /// including any value it uses for "not found", is pushed unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int GetIndex(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform arg0 = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            int _r = obj.GetIndex(arg0);
            LuaDLL.lua_pushinteger(L, _r);
            return 1;
        }
        /// <summary>
        /// Builds a fresh Lua array from the grid's list. Every element goes through
        /// addGameObject2Lua with the fixed name "Transform", so unlike in GetChild the name does
        /// not follow the runtime class.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int GetChildList(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            BetterList<UnityEngine.Transform> _r = obj.GetChildList();
            int i = 0;
            LuaDLL.lua_newtable(L);

            foreach (var _r2 in _r)
            {
                if (_r2 == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, _r2, "Transform");
                }

                // Keys start at 1. The stack goes from [table, value] to [table, value, i]; insert
                // moves i below the value, giving [table, i, value]; settable at -3 stores
                // table[i] = value and pops both, leaving only the table. Three children end up
                // under keys 1, 2 and 3.
                i++;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int DragToMakeVisible(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Slot 2 is read as an integer and slot 3 as a float; missing or non-numeric arguments
            // become 0 and 0.0.
            int arg0 = default(int);
            arg0 = (int)LuaDLL.lua_tointeger(L, 2);
            float arg1 = default(float);
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);
            obj.DragToMakeVisible(arg0, (float)arg1);
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int Reposition(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A call with no arguments; nothing is pushed back, so Lua gets no results.
            obj.Reposition();
            return 0;
        }
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        static public int AutoScrollDown(IntPtr L)
        {
            UIBetterGrid obj = Funcs.GetObj(L, 1) as UIBetterGrid;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Same shape as Reposition: guard, call, return 0.
            obj.AutoScrollDown();
            return 0;
        }
        #region isnil
        /// <summary>
        /// Reads slot 1 as raw userdata and uses its address as the key into objs, and a missing
        /// key yields true. A hit is compared as UnityEngine.Object, whose overloaded equality also
        /// treats a destroyed component as null, so Lua sees true for objects whose native side is
        /// gone.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptrHash = LuaDLL.lua_touserdata(L, 1);
            UIBetterGrid name = null;
            object temp = null;
            if (objs.TryGetValue(ptrHash.ToInt64(), out temp))
            {
                name = (UIBetterGrid)temp;
                LuaDLL.lua_pushboolean(L, (Object)name == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        #endregion
        /// <summary>
        /// The callback table created first stays at -1 while each callback is stored under its Lua
        /// name, including "unbind", which maps to LuaStatic.removeGameObjectFrameCache. Names such
        /// as get_cullContent are plain keys here; nothing in this method turns them into property
        /// access.
        /// </summary>
        static public void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_cullContent);
            LuaDLL.lua_setfield(L, -2, "get_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L, set_cullContent);
            LuaDLL.lua_setfield(L, -2, "set_cullContent");
            LuaDLL.lua_pushstdcallcfunction(L, Remove);
            LuaDLL.lua_setfield(L, -2, "Remove");
            LuaDLL.lua_pushstdcallcfunction(L, RemoveAt);
            LuaDLL.lua_setfield(L, -2, "RemoveAt");
            LuaDLL.lua_pushstdcallcfunction(L, RemoveAll);
            LuaDLL.lua_setfield(L, -2, "RemoveAll");
            LuaDLL.lua_pushstdcallcfunction(L, AddChild);
            LuaDLL.lua_setfield(L, -2, "AddChild");
            LuaDLL.lua_pushstdcallcfunction(L, InsertChild);
            LuaDLL.lua_setfield(L, -2, "InsertChild");
            LuaDLL.lua_pushstdcallcfunction(L, AddChildList);
            LuaDLL.lua_setfield(L, -2, "AddChildList");
            LuaDLL.lua_pushstdcallcfunction(L, GetChild);
            LuaDLL.lua_setfield(L, -2, "GetChild");
            LuaDLL.lua_pushstdcallcfunction(L, GetChildListCount);
            LuaDLL.lua_setfield(L, -2, "GetChildListCount");
            LuaDLL.lua_pushstdcallcfunction(L, GetIndex);
            LuaDLL.lua_setfield(L, -2, "GetIndex");
            LuaDLL.lua_pushstdcallcfunction(L, GetChildList);
            LuaDLL.lua_setfield(L, -2, "GetChildList");
            LuaDLL.lua_pushstdcallcfunction(L, DragToMakeVisible);
            LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
            LuaDLL.lua_pushstdcallcfunction(L, Reposition);
            LuaDLL.lua_setfield(L, -2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L, AutoScrollDown);
            LuaDLL.lua_setfield(L, -2, "AutoScrollDown");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy of the table is stored as mtUIBetterGrid, so the original stays on the stack
            // to become the __index of the new proxy table, which is then stored as
            // mtpUIBetterGrid. The final pop removes the callback table and leaves the stack as it
            // was on entry.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIBetterGrid");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIBetterGrid");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Gives mtUIBetterGrid the metatable mtpMonoBehaviour, so names missing here are looked up
        /// through the MonoBehaviour table. It then builds a table holding name = "UIBetterGrid"
        /// and __gc = LuaStatic.GameObjectGC.
        /// </summary>
        static public void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIBetterGrid");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIBetterGrid");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // The stack is now [callbacks, meta, new table]. After createcstable is fetched, each
            // pushvalue at -4 copies the next of those three, so the call is
            // createcstable(callbacks, meta, new table) and keeps no results.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Makes the empty table the metatable of the name/__gc table, publishes that table as
            // the global UIBetterGrid, and pops the callback table so the stack ends balanced.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIBetterGrid");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
