/*
 * Lets Lua scripts read and write the fields of a UIScrollView and call its methods, through
 * static native callbacks that Register collects into one function table. The instance callbacks
 * resolve stack slot 1 with Funcs.GetObj and raise a Lua error with a traceback when that gives no
 * UIScrollView. They then read any further arguments from slots 2 and up and return how many
 * values they pushed: one for getters and queries, zero for setters and void calls. get_list and
 * set_list touch only the static UIScrollView.list, and get_isnil checks the shared objs
 * dictionary directly. Register must run before SetMtLink, which also needs the global
 * mtpMonoBehaviour to exist, because SetMtLink chains lookups from mtUIScrollView to it and
 * creates the global UIScrollView table.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
    /// <summary>
    /// Holds no instance state. Lua reaches each callback only by the key Register stores it under,
    /// so renaming a key in Register changes the Lua-side name while the C# method name stays the
    /// same.
    /// </summary>
    public class LuaUIScrollView
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, keyed by a Lua userdata
        /// address widened to long. In this class only get_isnil reads it, to map a userdata back
        /// to the object it stands for.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute marks the method as a native callback, so AOT builds can pass it to the
        /// Lua library as a lua_CFunction. Lua calls it with the scroll view in slot 1 and gets
        /// back one value: the panel, bound under the type name "UIPanel".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_panel(IntPtr L)
        {
            // The `as` cast means a slot-1 value that maps to some other type yields null and
            // takes the error path below instead of throwing an InvalidCastException.
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                // The traceback call is given the message first so the error reports where in Lua
                // the bad call came from. lua_error then raises it, and the return after it only
                // matters if control comes back here.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // A missing panel is still pushed, as null with an empty type name, so the Lua caller
            // always receives exactly one result to match the returned count.
            if (obj.panel == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.panel, "UIPanel");
            }

            return 1;
        }


        /// <summary>
        /// Returns one Lua boolean copied from the scroll view's isDragging at the moment of the
        /// call. Nothing is cached, so Lua must call again to see later changes.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isDragging(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.isDragging);

            return 1;
        }


        /// <summary>
        /// Pushes the scroll view's bounds under the type name "Bounds". The value is read fresh on
        /// every call, so Lua holds a snapshot rather than a live view of the bounds.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bounds(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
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
        /// Reports canMoveHorizontally as a Lua boolean. It is read-only from Lua, since Register
        /// stores no set_canMoveHorizontally.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_canMoveHorizontally(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.canMoveHorizontally);

            return 1;
        }


        /// <summary>
        /// Reports canMoveVertically as a Lua boolean. Like the horizontal flag, it has no setter
        /// in the table Register builds.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_canMoveVertically(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.canMoveVertically);

            return 1;
        }


        /// <summary>
        /// Reports shouldMoveHorizontally as a Lua boolean, with no matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shouldMoveHorizontally(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.shouldMoveHorizontally);

            return 1;
        }


        /// <summary>
        /// Reports shouldMoveVertically as a Lua boolean, with no matching setter.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shouldMoveVertically(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.shouldMoveVertically);

            return 1;
        }


        /// <summary>
        /// Converts currentMomentum with LuaStatic.WriteVector3ToLua, the same helper
        /// CalcPosByDragAmount and CalcPosByDragDistance use, so all three give Lua the same vector
        /// representation.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_currentMomentum(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.WriteVector3ToLua(L, obj.currentMomentum);

            return 1;
        }

        /// <summary>
        /// Takes the new momentum from slot 2 in the form ReadVector3FromLua expects, which is the
        /// form get_currentMomentum produces, so a value read from Lua can be written straight
        /// back.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_currentMomentum(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);

            obj.currentMomentum = arg0;

            return 0;
        }

        /// <summary>
        /// Builds a Lua array from the static UIScrollView.list. It never reads slot 1, so it works
        /// whether or not Lua passes an instance.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_list(IntPtr L)
        {
            // The index is incremented before it is pushed, so keys start at 1 as Lua arrays
            // expect. A list of three entries becomes {[1]=a, [2]=b, [3]=c}.
            int i = 0;
            // The new table sits on top of the stack and is the single value this callback
            // returns, empty when the list has no entries.
            LuaDLL.lua_newtable(L);
            foreach (UIScrollView ret0 in UIScrollView.list)
            {
                // Null entries are pushed through addGameObject2Lua like any other entry, so they
                // keep their index slot and positions after them do not shift.
                if (ret0 == null)
                {
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                }
                else
                {
                    LuaStatic.addGameObject2Lua(L, ret0, "UIScrollView");
                }

                i++;
                // At this point the stack holds table, value. Pushing the key gives table, value,
                // key, and lua_insert at -2 moves the key under the value to give table, key,
                // value. That is the order lua_settable at -3 needs to store table[key] = value
                // and pop both, which leaves the table on top for the next entry.
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Replaces UIScrollView.list with entries read from a Lua array, in index order 1 to
        /// count. The old list object is dropped rather than cleared, so code still holding the old
        /// BetterList keeps its old contents.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_list(IntPtr L)
        {
            UIScrollView.list = new BetterList<UIScrollView>();
            // lua_objlen at slot 1 gives the array length, so the table must be the first
            // argument. With an empty table count is 0 and the list ends up empty.
            int count = LuaDLL.lua_objlen(L, 1);
            for (int i = 0; i < count; i++)
            {
                UIScrollView val;
                // The lookup uses -2, which is the value just under the pushed key. That is the
                // same table as slot 1 only when the table is the topmost stack value, so a call
                // with extra arguments after the table would index a different value.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil element becomes a null entry, so the list keeps the same length and
                // positions as the Lua array.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    // A hard cast, unlike the `as` used on slot 1, so an element that maps to
                    // another type throws InvalidCastException instead of being skipped.
                    val = (UIScrollView)Funcs.GetObj(L, -1);
                }
                else
                {
                    val = null;
                }
                // Popping the fetched element after each step puts the table back at -2 for the
                // next lookup. Without it, each later -2 would point at the previous element.
                LuaDLL.lua_pop(L, 1);
                UIScrollView.list.Add(val);
            }
            return 0;
        }

        /// <summary>
        /// Returns the movement enum as its underlying integer, so Lua compares it with numbers
        /// rather than names.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_movement(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, (int)obj.movement);

            return 1;
        }

        /// <summary>
        /// Converts slot 2 with lua_tointeger, which gives 0 for a non-number, and casts it to
        /// UIScrollView.Movement. The C# enum cast accepts integers outside the defined members and
        /// stores them unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_movement(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.movement = (UIScrollView.Movement)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        /// <summary>
        /// Returns dragEffect as its underlying integer. The value round-trips with set_dragEffect.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dragEffect(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, (int)obj.dragEffect);

            return 1;
        }

        /// <summary>
        /// Casts the integer in slot 2 to UIScrollView.DragEffect. As with movement, an integer
        /// that no member names is stored as is.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dragEffect(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.dragEffect = (UIScrollView.DragEffect)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        /// <summary>
        /// Reports restrictWithinPanel as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_restrictWithinPanel(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.restrictWithinPanel);

            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truthiness: only nil and false give false. So 0 or an empty
        /// string in slot 2 turns the flag on, and a missing slot 2 turns it off.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_restrictWithinPanel(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.restrictWithinPanel = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        /// <summary>
        /// Reports disableDragIfFits as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_disableDragIfFits(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.disableDragIfFits);

            return 1;
        }

        /// <summary>
        /// Sets disableDragIfFits by Lua truthiness of slot 2, so a missing argument turns it off.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_disableDragIfFits(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.disableDragIfFits = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        /// <summary>
        /// Reports smoothDragStart as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_smoothDragStart(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.smoothDragStart);

            return 1;
        }

        /// <summary>
        /// Sets smoothDragStart by Lua truthiness of slot 2. Any value other than nil or false
        /// enables it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_smoothDragStart(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.smoothDragStart = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        /// <summary>
        /// Reports iOSDragEmulation as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_iOSDragEmulation(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushboolean(L, obj.iOSDragEmulation);

            return 1;
        }

        /// <summary>
        /// Sets iOSDragEmulation by Lua truthiness of slot 2.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_iOSDragEmulation(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.iOSDragEmulation = LuaDLL.lua_toboolean(L, 2);

            return 0;
        }

        /// <summary>
        /// Pushes scrollWheelFactor as a Lua number. The float widens to double with no loss.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_scrollWheelFactor(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.scrollWheelFactor);

            return 1;
        }

        /// <summary>
        /// lua_tonumber gives 0 for a value that is neither a number nor a numeric string, and the
        /// cast to float rounds the double. For example 0.1 is stored as the nearest float, not the
        /// exact double.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_scrollWheelFactor(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.scrollWheelFactor = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }

        /// <summary>
        /// Pushes momentumAmount as a Lua number.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_momentumAmount(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, obj.momentumAmount);

            return 1;
        }

        /// <summary>
        /// Stores slot 2 as a float momentumAmount. A non-numeric argument becomes 0 rather than
        /// raising an error.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_momentumAmount(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.momentumAmount = (float)LuaDLL.lua_tonumber(L, 2);

            return 0;
        }

        /// <summary>
        /// Returns the horizontal scroll bar bound as "UIProgressBar", or the null form when none
        /// is assigned.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_horizontalScrollBar(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.horizontalScrollBar == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.horizontalScrollBar, "UIProgressBar");
            }

            return 1;
        }

        /// <summary>
        /// A nil slot 2 clears the horizontal scroll bar. Any other value is hard-cast to
        /// UIProgressBar and throws InvalidCastException if it maps to a different type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_horizontalScrollBar(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The nil check runs before Funcs.GetObj, so clearing the field never depends on what
            // GetObj does with a nil slot.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.horizontalScrollBar = (UIProgressBar)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.horizontalScrollBar = null;
            }

            return 0;
        }

        /// <summary>
        /// Returns the vertical scroll bar as "UIProgressBar", or the null form when unset.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_verticalScrollBar(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.verticalScrollBar == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.verticalScrollBar, "UIProgressBar");
            }

            return 1;
        }

        /// <summary>
        /// Mirrors set_horizontalScrollBar for the vertical bar: nil clears it, and anything else
        /// is hard-cast to UIProgressBar.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_verticalScrollBar(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.verticalScrollBar = (UIProgressBar)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.verticalScrollBar = null;
            }

            return 0;
        }

        /// <summary>
        /// Returns showScrollBars as the integer value of UIScrollView.ShowCondition.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_showScrollBars(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, (int)obj.showScrollBars);

            return 1;
        }

        /// <summary>
        /// Casts slot 2 to UIScrollView.ShowCondition with no range check, so an undefined integer
        /// is stored unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_showScrollBars(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.showScrollBars = (UIScrollView.ShowCondition)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        /// <summary>
        /// Converts customMovement with WriteVector2ToLua. Unlike the Vector3 members it is a
        /// two-component value, so Lua code must not treat it like currentMomentum.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_customMovement(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaStatic.WriteVector2ToLua(L, obj.customMovement);

            return 1;
        }

        /// <summary>
        /// Reads a two-component vector from slot 2 with ReadVector2FromLua, matching the form
        /// get_customMovement returns.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_customMovement(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector2 arg0 = new UnityEngine.Vector2();
            arg0 = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, 2);

            obj.customMovement = arg0;

            return 0;
        }

        /// <summary>
        /// Returns contentPivot as the integer value of UIWidget.Pivot. It is a UIWidget enum, not
        /// a UIScrollView one.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_contentPivot(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushinteger(L, (int)obj.contentPivot);

            return 1;
        }

        /// <summary>
        /// Casts slot 2 to UIWidget.Pivot. An integer outside the defined pivots is stored
        /// unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_contentPivot(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.contentPivot = (UIWidget.Pivot)LuaDLL.lua_tointeger(L, 2);

            return 0;
        }

        /// <summary>
        /// Returns verticalTipTop bound as "GameObject", or the null form when it is unset.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_verticalTipTop(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.verticalTipTop == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.verticalTipTop, "GameObject");
            }

            return 1;
        }

        /// <summary>
        /// nil clears verticalTipTop. Other values are hard-cast to UnityEngine.GameObject, so
        /// passing a component instead of its GameObject throws InvalidCastException.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_verticalTipTop(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.verticalTipTop = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.verticalTipTop = null;
            }

            return 0;
        }

        /// <summary>
        /// Returns verticalTipBottom as "GameObject", or the null form.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_verticalTipBottom(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.verticalTipBottom == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.verticalTipBottom, "GameObject");
            }

            return 1;
        }

        /// <summary>
        /// nil clears verticalTipBottom. Other values must map to a UnityEngine.GameObject or the
        /// cast throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_verticalTipBottom(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.verticalTipBottom = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.verticalTipBottom = null;
            }

            return 0;
        }

        /// <summary>
        /// Returns horizontalTipLeft as "GameObject", or the null form.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_horizontalTipLeft(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.horizontalTipLeft == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.horizontalTipLeft, "GameObject");
            }

            return 1;
        }

        /// <summary>
        /// nil clears horizontalTipLeft. Other values are hard-cast to UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_horizontalTipLeft(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.horizontalTipLeft = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.horizontalTipLeft = null;
            }

            return 0;
        }

        /// <summary>
        /// Returns horizontalTipRight as "GameObject", or the null form.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_horizontalTipRight(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (obj.horizontalTipRight == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.horizontalTipRight, "GameObject");
            }

            return 1;
        }

        /// <summary>
        /// nil clears horizontalTipRight. Other values are hard-cast to UnityEngine.GameObject.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_horizontalTipRight(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.horizontalTipRight = (UnityEngine.GameObject)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.horizontalTipRight = null;
            }

            return 0;
        }

        /// <summary>
        /// Wraps the one-argument RestrictWithinBounds overload and returns its bool result. Slot 2
        /// is read by Lua truthiness, so omitting it passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RestrictWithinBounds(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Boolean arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);

            bool ret0 = obj.RestrictWithinBounds(arg0);
            LuaDLL.lua_pushboolean(L, ret0);
            return 1;
        }

        /// <summary>
        /// Wraps the three-argument RestrictWithinBounds overload. Lua tables cannot hold two
        /// functions under one key, so Register stores this overload under the suffixed name
        /// RestrictWithinBounds_2.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int RestrictWithinBounds_2(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Boolean arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);
            System.Boolean arg1 = false;
            arg1 = LuaDLL.lua_toboolean(L, 3);
            System.Boolean arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 4);

            // Slots 2, 3 and 4 map to the overload's parameters in order. Each missing slot
            // becomes false.
            bool ret0 = obj.RestrictWithinBounds(arg0, arg1, arg2);
            LuaDLL.lua_pushboolean(L, ret0);
            return 1;
        }

        /// <summary>
        /// Calls DisableSpring with no arguments and pushes nothing, so Lua gets no return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DisableSpring(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.DisableSpring();

            return 0;
        }

        /// <summary>
        /// Calls the parameterless UpdateScrollbars overload and returns no values.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdateScrollbars(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.UpdateScrollbars();

            return 0;
        }

        /// <summary>
        /// Calls the bool overload of UpdateScrollbars. It is stored as UpdateScrollbars_2 so it
        /// does not collide with the parameterless version.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdateScrollbars_2(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Boolean arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);

            obj.UpdateScrollbars(arg0);

            return 0;
        }

        /// <summary>
        /// Passes slots 2 and 3 as floats and slot 4 as a truthiness bool to SetDragAmount. Numbers
        /// that are missing or not numeric become 0, so a call with only the instance passes (0, 0,
        /// false).
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetDragAmount(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Single arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            System.Single arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);
            System.Boolean arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 4);

            obj.SetDragAmount(arg0, arg1, arg2);

            return 0;
        }

        /// <summary>
        /// Forwards slots 2 and 3 as floats to CalcPosByDragAmount and returns the resulting
        /// Vector3 through WriteVector3ToLua. Unlike SetDragAmount it takes no bool, so a fourth
        /// argument is ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalcPosByDragAmount(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Single arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            System.Single arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);

            UnityEngine.Vector3 ret0 = obj.CalcPosByDragAmount(arg0, arg1);
            LuaStatic.WriteVector3ToLua(L, ret0);
            return 1;
        }

        /// <summary>
        /// Same argument layout as SetDragAmount (two floats then a bool), forwarded to
        /// SetDragDistance with no return value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetDragDistance(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Single arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            System.Single arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);
            System.Boolean arg2 = false;
            arg2 = LuaDLL.lua_toboolean(L, 4);

            obj.SetDragDistance(arg0, arg1, arg2);

            return 0;
        }

        /// <summary>
        /// Forwards two floats to CalcPosByDragDistance and returns the computed Vector3 to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalcPosByDragDistance(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Single arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);
            System.Single arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);

            UnityEngine.Vector3 ret0 = obj.CalcPosByDragDistance(arg0, arg1);
            LuaStatic.WriteVector3ToLua(L, ret0);
            return 1;
        }

        /// <summary>
        /// Forwards a Transform from slot 2 and a float from slot 3 to DragToMakeVisible. A
        /// non-numeric slot 3 arrives as 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int DragToMakeVisible(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Transform arg0 = null;
            // nil becomes a null Transform. Any other value is hard-cast, so passing a GameObject
            // rather than its Transform throws InvalidCastException.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (UnityEngine.Transform)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            System.Single arg1 = 0;
            arg1 = (float)LuaDLL.lua_tonumber(L, 3);

            obj.DragToMakeVisible(arg0, arg1);

            return 0;
        }

        /// <summary>
        /// Returns GetClipBounds to Lua. The optional slot 2 chooses the type name the result is
        /// bound under.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetClipBounds(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Bounds ret0 = obj.GetClipBounds();
            // The default name comes from the runtime type of the returned value, which is
            // "Bounds" for UnityEngine.Bounds, the same name get_bounds uses.
            string transname = ret0.GetType().Name;
            // lua_isstring is also true for numbers, so passing 5 binds the result under the name
            // "5" instead of the default. A call with no slot 2 keeps the default.
            if (LuaDLL.lua_isstring(L, 2))
            {
                transname = LuaDLL.lua_tostring(L, 2);
            }
            LuaStatic.addGameObject2Lua(L, ret0, transname);
            return 1;
        }

        /// <summary>
        /// Calls InvalidateBounds on the scroll view and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int InvalidateBounds(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.InvalidateBounds();

            return 0;
        }

        /// <summary>
        /// Calls ResetPosition on the scroll view and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ResetPosition(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.ResetPosition();

            return 0;
        }

        /// <summary>
        /// Calls UpdatePosition on the scroll view and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdatePosition(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.UpdatePosition();

            return 0;
        }

        /// <summary>
        /// Calls OnScrollBar directly, so Lua can trigger it without a scroll bar actually
        /// changing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int OnScrollBar(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.OnScrollBar();

            return 0;
        }

        /// <summary>
        /// Reads a Vector3 offset from slot 2 in the ReadVector3FromLua form and passes it to
        /// MoveRelative.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MoveRelative(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);

            obj.MoveRelative(arg0);

            return 0;
        }

        /// <summary>
        /// Reads a Vector3 from slot 2 and passes it to MoveAbsolute. The argument form matches
        /// MoveRelative, so only the called method differs.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MoveAbsolute(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
            arg0 = LuaStatic.ReadVector3FromLua(L, 2);

            obj.MoveAbsolute(arg0);

            return 0;
        }

        /// <summary>
        /// Forwards slot 2 by Lua truthiness to Press. A missing argument passes false.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Press(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Boolean arg0 = false;
            arg0 = LuaDLL.lua_toboolean(L, 2);

            obj.Press(arg0);

            return 0;
        }

        /// <summary>
        /// Calls the parameterless Drag. Any extra Lua arguments are ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Drag(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.Drag();

            return 0;
        }

        /// <summary>
        /// Forwards slot 2 as a float to Scroll. A non-numeric or missing value passes 0.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Scroll(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            System.Single arg0 = 0;
            arg0 = (float)LuaDLL.lua_tonumber(L, 2);

            obj.Scroll(arg0);

            return 0;
        }

        /// <summary>
        /// Calls stopScroll on the scroll view and returns nothing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int stopScroll(IntPtr L)
        {
            UIScrollView obj = Funcs.GetObj(L, 1) as UIScrollView;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            obj.stopScroll();

            return 0;
        }

        /// <summary>
        /// Answers whether slot 1 no longer refers to a live UIScrollView. It skips Funcs.GetObj
        /// and the nullobj error, so it can be called on any value without raising.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The userdata pointer, widened to long, is the key the shared objs dictionary is
            // indexed by.
            IntPtr udata1 = LuaDLL.lua_touserdata(L, 1);
            UIScrollView obj1 = null;
            object rawObj1;
            // TryGetValue keeps a missing entry from throwing. A value that was never registered,
            // or was already removed, falls through to true.
            if (objs.TryGetValue(udata1.ToInt64(), out rawObj1))
            {
                // The hard cast throws InvalidCastException if the entry under this key holds an
                // object of another type.
                obj1 = (UIScrollView)rawObj1;
                // A registered entry that holds null also reports true, so Lua gets the same
                // answer for a missing object and a cleared one.
                LuaDLL.lua_pushboolean(L, obj1 == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the UIScrollView method table, keyed by the names Lua uses, and publishes it as
        /// the global mtUIScrollView. It also publishes mtpUIScrollView, a table whose __index
        /// points at it. The Lua stack is left as it was on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The method table stays at -1 while each pair below pushes a function and then stores
            // it with lua_setfield at -2, which pops the function. So the table is back on top
            // after every pair.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_panel);
            LuaDLL.lua_setfield(L, -2, "get_panel");
            LuaDLL.lua_pushstdcallcfunction(L, get_isDragging);
            LuaDLL.lua_setfield(L, -2, "get_isDragging");
            LuaDLL.lua_pushstdcallcfunction(L, get_bounds);
            LuaDLL.lua_setfield(L, -2, "get_bounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_canMoveHorizontally);
            LuaDLL.lua_setfield(L, -2, "get_canMoveHorizontally");
            LuaDLL.lua_pushstdcallcfunction(L, get_canMoveVertically);
            LuaDLL.lua_setfield(L, -2, "get_canMoveVertically");
            LuaDLL.lua_pushstdcallcfunction(L, get_shouldMoveHorizontally);
            LuaDLL.lua_setfield(L, -2, "get_shouldMoveHorizontally");
            LuaDLL.lua_pushstdcallcfunction(L, get_shouldMoveVertically);
            LuaDLL.lua_setfield(L, -2, "get_shouldMoveVertically");
            LuaDLL.lua_pushstdcallcfunction(L, get_currentMomentum);
            LuaDLL.lua_setfield(L, -2, "get_currentMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, set_currentMomentum);
            LuaDLL.lua_setfield(L, -2, "set_currentMomentum");
            LuaDLL.lua_pushstdcallcfunction(L, get_list);
            LuaDLL.lua_setfield(L, -2, "get_list");
            LuaDLL.lua_pushstdcallcfunction(L, set_list);
            LuaDLL.lua_setfield(L, -2, "set_list");
            LuaDLL.lua_pushstdcallcfunction(L, get_movement);
            LuaDLL.lua_setfield(L, -2, "get_movement");
            LuaDLL.lua_pushstdcallcfunction(L, set_movement);
            LuaDLL.lua_setfield(L, -2, "set_movement");
            LuaDLL.lua_pushstdcallcfunction(L, get_dragEffect);
            LuaDLL.lua_setfield(L, -2, "get_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, set_dragEffect);
            LuaDLL.lua_setfield(L, -2, "set_dragEffect");
            LuaDLL.lua_pushstdcallcfunction(L, get_restrictWithinPanel);
            LuaDLL.lua_setfield(L, -2, "get_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, set_restrictWithinPanel);
            LuaDLL.lua_setfield(L, -2, "set_restrictWithinPanel");
            LuaDLL.lua_pushstdcallcfunction(L, get_disableDragIfFits);
            LuaDLL.lua_setfield(L, -2, "get_disableDragIfFits");
            LuaDLL.lua_pushstdcallcfunction(L, set_disableDragIfFits);
            LuaDLL.lua_setfield(L, -2, "set_disableDragIfFits");
            LuaDLL.lua_pushstdcallcfunction(L, get_smoothDragStart);
            LuaDLL.lua_setfield(L, -2, "get_smoothDragStart");
            LuaDLL.lua_pushstdcallcfunction(L, set_smoothDragStart);
            LuaDLL.lua_setfield(L, -2, "set_smoothDragStart");
            LuaDLL.lua_pushstdcallcfunction(L, get_iOSDragEmulation);
            LuaDLL.lua_setfield(L, -2, "get_iOSDragEmulation");
            LuaDLL.lua_pushstdcallcfunction(L, set_iOSDragEmulation);
            LuaDLL.lua_setfield(L, -2, "set_iOSDragEmulation");
            LuaDLL.lua_pushstdcallcfunction(L, get_scrollWheelFactor);
            LuaDLL.lua_setfield(L, -2, "get_scrollWheelFactor");
            LuaDLL.lua_pushstdcallcfunction(L, set_scrollWheelFactor);
            LuaDLL.lua_setfield(L, -2, "set_scrollWheelFactor");
            LuaDLL.lua_pushstdcallcfunction(L, get_momentumAmount);
            LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, set_momentumAmount);
            LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
            LuaDLL.lua_pushstdcallcfunction(L, get_horizontalScrollBar);
            LuaDLL.lua_setfield(L, -2, "get_horizontalScrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, set_horizontalScrollBar);
            LuaDLL.lua_setfield(L, -2, "set_horizontalScrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, get_verticalScrollBar);
            LuaDLL.lua_setfield(L, -2, "get_verticalScrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, set_verticalScrollBar);
            LuaDLL.lua_setfield(L, -2, "set_verticalScrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, get_showScrollBars);
            LuaDLL.lua_setfield(L, -2, "get_showScrollBars");
            LuaDLL.lua_pushstdcallcfunction(L, set_showScrollBars);
            LuaDLL.lua_setfield(L, -2, "set_showScrollBars");
            LuaDLL.lua_pushstdcallcfunction(L, get_customMovement);
            LuaDLL.lua_setfield(L, -2, "get_customMovement");
            LuaDLL.lua_pushstdcallcfunction(L, set_customMovement);
            LuaDLL.lua_setfield(L, -2, "set_customMovement");
            LuaDLL.lua_pushstdcallcfunction(L, get_contentPivot);
            LuaDLL.lua_setfield(L, -2, "get_contentPivot");
            LuaDLL.lua_pushstdcallcfunction(L, set_contentPivot);
            LuaDLL.lua_setfield(L, -2, "set_contentPivot");
            LuaDLL.lua_pushstdcallcfunction(L, get_verticalTipTop);
            LuaDLL.lua_setfield(L, -2, "get_verticalTipTop");
            LuaDLL.lua_pushstdcallcfunction(L, set_verticalTipTop);
            LuaDLL.lua_setfield(L, -2, "set_verticalTipTop");
            LuaDLL.lua_pushstdcallcfunction(L, get_verticalTipBottom);
            LuaDLL.lua_setfield(L, -2, "get_verticalTipBottom");
            LuaDLL.lua_pushstdcallcfunction(L, set_verticalTipBottom);
            LuaDLL.lua_setfield(L, -2, "set_verticalTipBottom");
            LuaDLL.lua_pushstdcallcfunction(L, get_horizontalTipLeft);
            LuaDLL.lua_setfield(L, -2, "get_horizontalTipLeft");
            LuaDLL.lua_pushstdcallcfunction(L, set_horizontalTipLeft);
            LuaDLL.lua_setfield(L, -2, "set_horizontalTipLeft");
            LuaDLL.lua_pushstdcallcfunction(L, get_horizontalTipRight);
            LuaDLL.lua_setfield(L, -2, "get_horizontalTipRight");
            LuaDLL.lua_pushstdcallcfunction(L, set_horizontalTipRight);
            LuaDLL.lua_setfield(L, -2, "set_horizontalTipRight");
            LuaDLL.lua_pushstdcallcfunction(L, RestrictWithinBounds);
            LuaDLL.lua_setfield(L, -2, "RestrictWithinBounds");
            LuaDLL.lua_pushstdcallcfunction(L, RestrictWithinBounds_2);
            LuaDLL.lua_setfield(L, -2, "RestrictWithinBounds_2");
            LuaDLL.lua_pushstdcallcfunction(L, DisableSpring);
            LuaDLL.lua_setfield(L, -2, "DisableSpring");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateScrollbars);
            LuaDLL.lua_setfield(L, -2, "UpdateScrollbars");
            LuaDLL.lua_pushstdcallcfunction(L, UpdateScrollbars_2);
            LuaDLL.lua_setfield(L, -2, "UpdateScrollbars_2");
            LuaDLL.lua_pushstdcallcfunction(L, SetDragAmount);
            LuaDLL.lua_setfield(L, -2, "SetDragAmount");
            LuaDLL.lua_pushstdcallcfunction(L, CalcPosByDragAmount);
            LuaDLL.lua_setfield(L, -2, "CalcPosByDragAmount");
            LuaDLL.lua_pushstdcallcfunction(L, SetDragDistance);
            LuaDLL.lua_setfield(L, -2, "SetDragDistance");
            LuaDLL.lua_pushstdcallcfunction(L, CalcPosByDragDistance);
            LuaDLL.lua_setfield(L, -2, "CalcPosByDragDistance");
            LuaDLL.lua_pushstdcallcfunction(L, DragToMakeVisible);
            LuaDLL.lua_setfield(L, -2, "DragToMakeVisible");
            LuaDLL.lua_pushstdcallcfunction(L, GetClipBounds);
            LuaDLL.lua_setfield(L, -2, "GetClipBounds");
            LuaDLL.lua_pushstdcallcfunction(L, InvalidateBounds);
            LuaDLL.lua_setfield(L, -2, "InvalidateBounds");
            LuaDLL.lua_pushstdcallcfunction(L, ResetPosition);
            LuaDLL.lua_setfield(L, -2, "ResetPosition");
            LuaDLL.lua_pushstdcallcfunction(L, UpdatePosition);
            LuaDLL.lua_setfield(L, -2, "UpdatePosition");
            LuaDLL.lua_pushstdcallcfunction(L, OnScrollBar);
            LuaDLL.lua_setfield(L, -2, "OnScrollBar");
            LuaDLL.lua_pushstdcallcfunction(L, MoveRelative);
            LuaDLL.lua_setfield(L, -2, "MoveRelative");
            LuaDLL.lua_pushstdcallcfunction(L, MoveAbsolute);
            LuaDLL.lua_setfield(L, -2, "MoveAbsolute");
            LuaDLL.lua_pushstdcallcfunction(L, Press);
            LuaDLL.lua_setfield(L, -2, "Press");
            LuaDLL.lua_pushstdcallcfunction(L, Drag);
            LuaDLL.lua_setfield(L, -2, "Drag");
            LuaDLL.lua_pushstdcallcfunction(L, Scroll);
            LuaDLL.lua_setfield(L, -2, "Scroll");
            LuaDLL.lua_pushstdcallcfunction(L, stopScroll);
            LuaDLL.lua_setfield(L, -2, "stopScroll");
            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // The key "unbind" is backed by LuaStatic.removeGameObjectFrameCache rather than by a
            // method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is copied before lua_setglobal, because setglobal pops its value and the
            // original is still needed for __index below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIScrollView");
            // Stack is now method table, new table. pushvalue at -2 copies the method table to the
            // top, so setfield at -2 stores it as the new table's __index.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // Publishing the __index table as mtpUIScrollView pops it. Stack is back to just the
            // method table.
            LuaDLL.lua_setglobal(L, "mtpUIScrollView");
            // Pops the method table, which both globals still hold, so the stack height matches
            // the height on entry.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register has created mtUIScrollView and after mtpMonoBehaviour exists. It
        /// links the two tables so method lookups fall through to the MonoBehaviour table, then
        /// builds the global UIScrollView table through the Lua function createcstable.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // The stack becomes mtUIScrollView, mtpMonoBehaviour. setmetatable at -2 pops the
            // second and makes it the metatable of mtUIScrollView, so a key missing here is looked
            // up through mtpMonoBehaviour's __index.
            LuaDLL.lua_getglobal(L, "mtUIScrollView");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // This table, T1 here, gets the field name = "UIScrollView" and a __gc handler. The
            // handler takes effect for values that use T1 as their metatable.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIScrollView");
            LuaDLL.lua_setfield(L, -2, "name");
            // __gc uses LuaStatic.GameObjectGC, so when Lua collects a value that uses this table
            // as its metatable, the shared binding code handles it.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack now reads mtUIScrollView, T1, T2, with T2 empty. createcstable is fetched on
            // top of them.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue at -4 reaches three slots below the top. As every push grows the
            // stack by one, the three calls copy mtUIScrollView, T1 and T2 in that order, giving
            // the call the arguments (mtUIScrollView, T1, T2).
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // lua_pcall with 3 arguments and 0 results pops the function and its copies. On
            // success the stack returns to mtUIScrollView, T1, T2.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops T2 and makes it the metatable of T1, which is now at -2.
            LuaDLL.lua_setmetatable(L, -2);
            // Publishes T1 as the global UIScrollView and pops it, leaving only mtUIScrollView.
            LuaDLL.lua_setglobal(L, "UIScrollView");
            // Removes mtUIScrollView, which is still reachable as a global, so the stack height
            // matches the height on entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
