/*
 * Exposes the UIGrid layout component to Lua through static C callbacks, one per property accessor
 * or method. Each instance callback takes the grid handle at stack slot 1 and resolves it to a
 * UIGrid through Funcs.GetObj. If that fails, it raises a Lua error; otherwise it reads further
 * arguments from slots 2 and up and pushes any result. Register collects the callbacks into a
 * table, publishes it as the global mtUIGrid, and wraps it in mtpUIGrid for use as a metatable.
 * SetMtLink, which depends on those globals, chains mtUIGrid to mtpUIWidgetContainer and publishes
 * the global UIGrid table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIGrid
    {
        public LuaUIGrid()
        {
        }

        /// <summary>
        /// Refers to the dictionary LuaStatic.objs held when this class was initialized. get_isnil
        /// looks up userdata pointers in it, keyed by the pointer's 64-bit value.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// All set_ callbacks follow the same pattern: slot 1 is the grid, slot 2 is the new value,
        /// and returning 0 tells Lua that nothing was pushed. lua_toboolean yields false only for
        /// nil and false, so a missing argument clears the flag.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_repositionNow(IntPtr L)
        {
            // The as cast turns a non-UIGrid value into null. The == check below uses
            // UnityEngine.Object equality, so a destroyed grid also takes the error path.
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                // Each instance callback reports a null receiver the same way: a traceback tagged
                // "nullobj call", then lua_error to raise it in the calling script.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.repositionNow = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// All get_ callbacks follow the same pattern: they push the value and return 1, so Lua
        /// receives one result. Enum properties cross the boundary as plain integers.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_arrangement(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua sees only the enum's integer value, so scripts must use the same numbering as
            // UIGrid.Arrangement.
            LuaDLL.lua_pushinteger(L, (int)o.arrangement);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_arrangement(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger returns 0 for a non-numeric argument. The enum cast does not check
            // that the integer names a defined member, so any number is stored as is.
            o.arrangement = (UIGrid.Arrangement)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_sorting(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)o.sorting);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_sorting(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Uses the same integer-to-enum conversion as set_arrangement, applied to
            // UIGrid.Sorting.
            o.sorting = (UIGrid.Sorting)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pivot(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)o.pivot);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pivot(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The pivot type is UIWidget.Pivot rather than an enum declared on UIGrid, so scripts
            // pass that enum's integer value.
            o.pivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxPerLine(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, o.maxPerLine);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxPerLine(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // maxPerLine is not range-checked here; a missing argument sets it to 0.
            o.maxPerLine = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cellWidth(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_pushnumber widens the float to a Lua number without loss.
            LuaDLL.lua_pushnumber(L, o.cellWidth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cellWidth(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double (0 for non-numbers), which is narrowed to float here.
            // For example, 0.1 comes back from get_cellWidth as the nearest float, about
            // 0.100000001.
            o.cellWidth = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_cellHeight(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, o.cellHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_cellHeight(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Applies the same double-to-float narrowing as set_cellWidth.
            o.cellHeight = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_animateSmoothly(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Bool properties map directly to Lua booleans in both directions.
            LuaDLL.lua_pushboolean(L, o.animateSmoothly);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_animateSmoothly(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The number 0 is truthy in Lua, so passing 0 sets animateSmoothly to true; only nil
            // or false clear it.
            o.animateSmoothly = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_hideInactive(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.hideInactive);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_hideInactive(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.hideInactive = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_keepWithinPanel(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, o.keepWithinPanel);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_keepWithinPanel(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Follows the same truthiness rule as set_animateSmoothly.
            o.keepWithinPanel = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns the grid's child list as a new Lua array with keys starting at 1. Each element
        /// is wrapped with the type name "Transform".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetChildList(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            BetterList<Transform> result = o.GetChildList();
            int count = 0;
            // The table stays on the stack across the loop. Each pass pushes a value and then a
            // key, and leaves the stack as it found it.
            LuaDLL.lua_newtable(L);
            foreach (var e in result)
            {
                if (e != null)
                {
                    LuaStatic.addGameObject2Lua(L, e, "Transform");
                }
                else
                {
                    // A null entry is still passed through addGameObject2Lua, with an empty type
                    // name, so its position in the list is kept.
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                // count advances for every entry, nulls included. For three children the keys are
                // 1, 2 and 3.
                count += 1;
                LuaDLL.lua_pushnumber(L, count);
                // Moves the key beneath the value, giving table, key, value, so lua_settable(-3)
                // stores table[key] = value and pops both.
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            // The table left on the stack is the single result.
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetChildListCount(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The count comes from UIGrid directly, so no table is built.
            int result = o.GetChildListCount();
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetChild(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int index = 0;
            // The index is passed unchanged to UIGrid.GetChild; it is not shifted to match the
            // 1-based keys that GetChildList assigns.
            index = LuaDLL.lua_tointeger(L, 2);
            Transform result = o.GetChild(index);
            // The wrapper's type name defaults to the child's runtime type name, e.g.
            // "RectTransform" for a RectTransform child. An optional string at slot 3 overrides
            // it.
            string resultString = result != null ? result.GetType().Name : string.Empty;
            // lua_isstring is also true for numbers, so a numeric third argument is converted and
            // used as the type name.
            if (LuaDLL.lua_isstring(L, 3))
            {
                resultString = LuaDLL.lua_tostring(L, 3);
            }
            if (result != null)
            {
                LuaStatic.addGameObject2Lua(L, result, resultString);
            }
            else
            {
                // When there is no child at that index, this pushes the same null wrapper used for
                // a null GetChildList entry.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetIndex(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform ta = null;
            // A nil second argument becomes a null Transform. Any other value is cast directly to
            // Transform, not through the as cast used for the grid.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                ta = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                ta = null;
            }
            int result = o.GetIndex(ta);
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AddChild(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform t = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                t = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                t = null;
            }
            o.AddChild(t);
            return 0;
        }

        /// <summary>
        /// The two-argument AddChild overload is registered under the separate name AddChild_2,
        /// since each table key holds one function. Slot 3 is the sort flag.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AddChild_2(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform t = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                t = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                t = null;
            }
            bool sort = false;
            // A missing third argument reads as false, which is then passed explicitly as the sort
            // flag.
            sort = LuaDLL.lua_toboolean(L, 3);
            o.AddChild(t, sort);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RemoveChild(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            Transform t = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                t = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                t = null;
            }
            // Pushes UIGrid.RemoveChild's boolean result.
            bool result = o.RemoveChild(t);
            LuaDLL.lua_pushboolean(L, result);
            return 1;
        }

        /// <summary>
        /// The three Sort callbacks wrap static comparers. They take two transforms at slots 1 and
        /// 2 and need no grid, so they skip the null-receiver check. The int pushed is the
        /// comparer's result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SortByName(IntPtr L)
        {
            Transform a = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a = (Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                a = null;
            }
            Transform b = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                b = null;
            }
            int result = UIGrid.SortByName(a, b);
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SortHorizontal(IntPtr L)
        {
            Transform a = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a = (Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                a = null;
            }
            Transform b = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                b = null;
            }
            int result = UIGrid.SortHorizontal(a, b);
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SortVertical(IntPtr L)
        {
            Transform a = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                a = (Transform)Funcs.GetObj(L, 1);
            }
            else
            {
                a = null;
            }
            Transform b = null;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                b = (Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                b = null;
            }
            int result = UIGrid.SortVertical(a, b);
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Reposition(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Calls UIGrid.Reposition directly, whereas set_repositionNow only assigns the
            // repositionNow field.
            o.Reposition();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ConstrainWithinPanel(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            o.ConstrainWithinPanel();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DragToMakeVisible(IntPtr L)
        {
            var o = Funcs.GetObj(L, 1) as UIGrid;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int childIndex = 0;
            // Both arguments default to 0 when absent, because lua_tointeger and lua_tonumber
            // return 0 for non-numbers. padding is then narrowed from double to float.
            childIndex = LuaDLL.lua_tointeger(L, 2);
            float padding = 0f;
            padding = (float)LuaDLL.lua_tonumber(L, 3);
            o.DragToMakeVisible(childIndex, padding);
            return 0;
        }

        /// <summary>
        /// Reports whether the Lua handle still refers to a live grid. It does not go through
        /// Funcs.GetObj, so it never raises the null-receiver error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata address is the key into objs; a handle with no entry reports true.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIGrid uiGridField = null;
            object result = null;
            if (objs.TryGetValue(ptr.ToInt64(), out result))
            {
                uiGridField = (UIGrid)result;
                // UnityEngine.Object's overloaded == treats a destroyed grid as null here, so a
                // stale handle also reports true.
                LuaDLL.lua_pushboolean(L, uiGridField == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table, keyed by the same names the callbacks carry, and leaves the Lua
        /// stack as it was on entry. Must run before SetMtLink, which reads the mtUIGrid global.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The table stays at the top of the stack throughout; each lua_setfield(-2) pops the
            // function just pushed into it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_repositionNow));
            LuaDLL.lua_setfield(L, -2, "set_repositionNow");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_arrangement));
            LuaDLL.lua_setfield(L, -2, "get_arrangement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_arrangement));
            LuaDLL.lua_setfield(L, -2, "set_arrangement");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_sorting));
            LuaDLL.lua_setfield(L, -2, "get_sorting");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_sorting));
            LuaDLL.lua_setfield(L, -2, "set_sorting");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pivot));
            LuaDLL.lua_setfield(L, -2, "get_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pivot));
            LuaDLL.lua_setfield(L, -2, "set_pivot");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_maxPerLine));
            LuaDLL.lua_setfield(L, -2, "get_maxPerLine");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_maxPerLine));
            LuaDLL.lua_setfield(L, -2, "set_maxPerLine");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cellWidth));
            LuaDLL.lua_setfield(L, -2, "get_cellWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cellWidth));
            LuaDLL.lua_setfield(L, -2, "set_cellWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cellHeight));
            LuaDLL.lua_setfield(L, -2, "get_cellHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cellHeight));
            LuaDLL.lua_setfield(L, -2, "set_cellHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_animateSmoothly));
            LuaDLL.lua_setfield(L, -2, "get_animateSmoothly");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_animateSmoothly));
            LuaDLL.lua_setfield(L, -2, "set_animateSmoothly");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_hideInactive));
            LuaDLL.lua_setfield(L, -2, "get_hideInactive");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_hideInactive));
            LuaDLL.lua_setfield(L, -2, "set_hideInactive");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_keepWithinPanel));
            LuaDLL.lua_setfield(L, -2, "get_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_keepWithinPanel));
            LuaDLL.lua_setfield(L, -2, "set_keepWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetChildList));
            LuaDLL.lua_setfield(L, -2, "GetChildList");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetChildListCount));
            LuaDLL.lua_setfield(L, -2, "GetChildListCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetChild));
            LuaDLL.lua_setfield(L, -2, "GetChild");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetIndex));
            LuaDLL.lua_setfield(L, -2, "GetIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(AddChild));
            LuaDLL.lua_setfield(L, -2, "AddChild");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(AddChild_2));
            LuaDLL.lua_setfield(L, -2, "AddChild_2");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(RemoveChild));
            LuaDLL.lua_setfield(L, -2, "RemoveChild");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SortByName));
            LuaDLL.lua_setfield(L, -2, "SortByName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SortHorizontal));
            LuaDLL.lua_setfield(L, -2, "SortHorizontal");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SortVertical));
            LuaDLL.lua_setfield(L, -2, "SortVertical");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Reposition));
            LuaDLL.lua_setfield(L, -2, "Reposition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(ConstrainWithinPanel));
            LuaDLL.lua_setfield(L, -2, "ConstrainWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(DragToMakeVisible));
            LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The key "unbind" maps to a shared LuaStatic helper rather than a UIGrid callback.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // A copy of the table is published as mtUIGrid, so the original stays on the stack for
            // the next step.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIGrid");
            // Creates mtpUIGrid, whose __index is mtUIGrid. Any value that has mtpUIGrid as its
            // metatable looks up missing keys in the method table.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIGrid");
            // Pops the remaining method table, restoring the stack.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// The globals mtUIGrid (from Register) and mtpUIWidgetContainer must already be set; this
        /// then builds the global UIGrid table.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIGrid");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            // Makes mtpUIWidgetContainer the metatable of mtUIGrid. If that table has an __index
            // field, as mtpUIGrid does, a key missing from mtUIGrid is looked up there next.
            LuaDLL.lua_setmetatable(L, -2);
            // Starts the UIGrid table. "name" tags it, and __gc routes collection to
            // LuaStatic.GameObjectGC wherever this table serves as a metatable.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIGrid");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // The stack is now mtUIGrid, the UIGrid table, a second new table, then createcstable.
            // Each pushvalue(-4) copies the next of the three, so createcstable receives them in
            // that order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Passes three arguments and keeps no results.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The second new table becomes the metatable of the UIGrid table, which is then popped
            // into the global UIGrid.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIGrid");
            // Removes the mtUIGrid reference left by the first lua_getglobal.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
