/*
 * Lets Lua scripts read and write UICamera's per-instance settings and its static input state, and
 * call a few of its static helpers, through plain C-style callbacks that take arguments from the
 * Lua stack and push results back. Instance accessors expect the UICamera userdata at index 1 and
 * any new value at index 2, and they raise a Lua error with a traceback when index 1 does not
 * resolve to a UICamera. Static accessors take no self argument, so their setters read the value
 * at index 1. Enums and key codes cross the boundary as integers, floats as Lua numbers, and
 * structs and objects go through LuaStatic helpers tagged with a type name. Register builds the
 * method table and publishes it as the globals mtUICamera and mtpUICamera. SetMtLink must run
 * after Register, because it fetches mtUICamera, chains it to mtpMonoBehaviour and installs the
 * global UICamera table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// All members are static. Each callback matches the lua_CFunction shape: it takes the Lua
    /// state pointer and returns the number of values it left on the stack as results.
    /// </summary>
    public class LuaUICamera
    {
        /// <summary>
        /// Points at the same dictionary instance as LuaStatic.objs, captured when this class is
        /// first initialised, so entries added or removed through LuaStatic are visible here.
        /// get_isnil uses it with userdata addresses widened to long as keys. If LuaStatic.objs
        /// were later reassigned, this field would keep referring to the old dictionary.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute marks the method as a target for native-to-managed calls. Ahead-of-time
        /// compiled Mono and IL2CPP builds need it before a static method can be handed to Lua as a
        /// C function pointer, which is why every callback below carries it.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_eventType(IntPtr L)
        {
            // The 'as' cast gives null both when index 1 holds nothing GetObj can resolve and when
            // it resolves to an object of another type. Calling get_eventType with a Camera, or
            // with no argument at all, therefore lands in the error branch below.
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                // Records a traceback tagged "nullobj call" so the script line that made the bad
                // call can be located, then raises a Lua error. The return statement after it runs
                // only if lua_error hands control back.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The enum reaches Lua as its underlying integer, so scripts must compare eventType
            // against numbers, not names. The getter returns 1 because it pushed exactly one
            // value.
            LuaDLL.lua_pushinteger(L, (int)obj.eventType);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_eventType(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast to UICamera.EventType with no range check, so any number is
            // stored even when no enum member has that value. Under Lua's conversion rules a
            // non-numeric argument reads as 0. Setters return 0 because they push nothing.
            obj.eventType = (UICamera.EventType)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_eventReceiverMask(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // LayerMask is a struct, so passing it here boxes a copy. The Lua value is detached
            // from the camera, and changing it in Lua has no effect until it is passed back
            // through set_eventReceiverMask.
            LuaStatic.addGameObject2Lua(L, obj.eventReceiverMask, "LayerMask");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_eventReceiverMask(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument resets the mask to a default LayerMask, whose value is 0 and which
            // therefore selects no layers.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // A non-nil value must resolve to a boxed LayerMask. The unboxing cast throws
                // InvalidCastException for any other object and NullReferenceException if GetObj
                // yields null.
                obj.eventReceiverMask = (LayerMask)Funcs.GetObj(L, 2);
            }
            else
            {
                obj.eventReceiverMask = new LayerMask();
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_debug(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Pushes a real Lua boolean, so scripts can test the result directly in a condition.
            LuaDLL.lua_pushboolean(L, obj.debug);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_debug(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Lua truthiness applies here: only nil and false read as false. Passing 0 or an empty
            // string turns debug on, and leaving the value out turns it off, because index 2 is
            // then nil.
            obj.debug = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_useMouse(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The getter pushes the field's current value on each call. Lua keeps no cached copy,
            // so a later change made from C# shows up on the next read.
            LuaDLL.lua_pushboolean(L, obj.useMouse);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_useMouse(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing second argument reads as nil and therefore clears useMouse, following the
            // same truthiness rule as set_debug.
            obj.useMouse = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_useTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Touch input has its own flag, independent of useMouse. Both can be true at once, and
            // each is read and written separately.
            LuaDLL.lua_pushboolean(L, obj.useTouch);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_useTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Any value other than nil or false enables touch. A table or a userdata passed by
            // mistake also counts as true.
            obj.useTouch = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_allowMultiTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Reports the flag as stored. Nothing here checks whether useTouch is enabled
            // alongside it.
            LuaDLL.lua_pushboolean(L, obj.allowMultiTouch);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_allowMultiTouch(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value is written as given, with no dependency on useTouch in this code.
            obj.allowMultiTouch = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_useKeyboard(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Keyboard, controller, mouse and touch flags are exposed as four separate boolean
            // pairs. No accessor here reads or sets more than one of them.
            LuaDLL.lua_pushboolean(L, obj.useKeyboard);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_useKeyboard(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Follows the boolean setter rule: passing false or nil turns keyboard input off, and
            // any other value turns it on.
            obj.useKeyboard = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_useController(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.useController);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_useController(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Controller input is toggled the same way. The submit and cancel keys further down
            // are separate KeyCode fields with their own accessors.
            obj.useController = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_stickyTooltip(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.stickyTooltip);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_stickyTooltip(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // stickyTooltip is an instance setting, unlike the static showTooltips further down.
            // Both are read and written through different entries in the method table.
            obj.stickyTooltip = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_tooltipDelay(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The float is widened to a Lua number. The setter narrows it back with a float cast,
            // so a value such as 0.1 written from Lua is stored as the nearest float, about
            // 0.100000001, and reads back that way.
            LuaDLL.lua_pushnumber(L, obj.tooltipDelay);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_tooltipDelay(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A numeric string such as "2" converts to 2 under Lua's number rules. A string that
            // is not numeric, or a missing value, sets the delay to 0.
            obj.tooltipDelay = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mouseDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Mouse thresholds use the same number conversion as tooltipDelay. The drag and click
            // thresholds are separate fields with their own getter and setter.
            LuaDLL.lua_pushnumber(L, obj.mouseDragThreshold);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mouseDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Narrowing a double to float turns values outside the float range into infinity. For
            // example, passing 1e40 stores positive infinity.
            obj.mouseDragThreshold = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mouseClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.mouseClickThreshold);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_mouseClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The value is stored without clamping, so a negative number from Lua is kept as
            // given.
            obj.mouseClickThreshold = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_touchDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.touchDragThreshold);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_touchDragThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Touch thresholds are separate from the mouse ones above. Setting a mouse threshold
            // leaves the matching touch threshold unchanged.
            obj.touchDragThreshold = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_touchClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, obj.touchClickThreshold);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_touchClickThreshold(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The same narrowing and unclamped storage apply as for the other thresholds.
            obj.touchClickThreshold = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_rangeDistance(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // rangeDistance goes out as a Lua number and comes back narrowed to float by the
            // setter.
            LuaDLL.lua_pushnumber(L, obj.rangeDistance);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_rangeDistance(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The setter does no validation, so 0 or a negative value from Lua is stored as given.
            obj.rangeDistance = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_scrollAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Axis names travel as Lua strings in both directions.
            LuaDLL.lua_pushstring(L, obj.scrollAxisName);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_scrollAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tostring also accepts numbers and converts them, so passing 5 stores the axis
            // name "5".
            obj.scrollAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_verticalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.verticalAxisName);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_verticalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The vertical axis name follows the same string conversion as the scroll axis setter.
            obj.verticalAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_horizontalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.horizontalAxisName);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_horizontalAxisName(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like the other axis setters, this writes the name straight into the field without
            // checking it.
            obj.horizontalAxisName = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_submitKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // KeyCode crosses as its integer value. Lua has no KeyCode names here, so scripts must
            // supply the numeric codes.
            LuaDLL.lua_pushinteger(L, (int)obj.submitKey0);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_submitKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast straight to KeyCode, so a number that matches no key code is
            // stored unchanged.
            obj.submitKey0 = (KeyCode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_submitKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.submitKey1);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_submitKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // submitKey0 and submitKey1 are two independent slots. Setting one leaves the other as
            // it was.
            obj.submitKey1 = (KeyCode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_cancelKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.cancelKey0);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_cancelKey0(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The cancel keys use the same integer cast as the submit keys and are stored in their
            // own two slots.
            obj.cancelKey0 = (KeyCode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_cancelKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int)obj.cancelKey1);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_cancelKey1(IntPtr L)
        {
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Like the other key setters, this returns 0 and pushes nothing.
            obj.cancelKey1 = (KeyCode)LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_showTooltips(IntPtr L)
        {
            // From here most accessors wrap static UICamera members. There is no self argument to
            // check, so these getters never raise the "nullobj call" error.
            LuaDLL.lua_pushboolean(L, UICamera.showTooltips);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_showTooltips(IntPtr L)
        {
            // The value is read from index 1, not index 2. Calling this with a UICamera userdata
            // as the first argument would read that userdata as the value, and since it is neither
            // nil nor false, showTooltips would become true.
            UICamera.showTooltips = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lastTouchPosition(IntPtr L)
        {
            // Vector2 uses its own LuaStatic writer rather than the boxed-object path used for
            // LayerMask and RaycastHit.
            LuaStatic.WriteVector2ToLua(L, UICamera.lastTouchPosition);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lastTouchPosition(IntPtr L)
        {
            Vector2 o;
			o=new Vector2();
			// The new Vector2 assigned just above is overwritten at once. The stored value is
			// whatever ReadVector2FromLua builds from index 1, cast back to Vector2.
			o = (Vector2)LuaStatic.ReadVector2FromLua(L, 1);
            UICamera.lastTouchPosition = o;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lastWorldPosition(IntPtr L)
        {
            LuaStatic.WriteVector3ToLua(L, UICamera.lastWorldPosition);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lastWorldPosition(IntPtr L)
        {
            Vector3 o;
			o=new Vector3();
			// Follows the same read-and-cast pattern for a Vector3 at index 1. The empty Vector3
			// assigned first is discarded.
			o = (Vector3)LuaStatic.ReadVector3FromLua(L, 1);
            UICamera.lastWorldPosition = o;
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_lastHit(IntPtr L)
        {
            // RaycastHit is a struct, so Lua receives a boxed copy tagged "RaycastHit". Later hits
            // do not update a copy Lua already holds.
            LuaStatic.addGameObject2Lua(L, UICamera.lastHit, "RaycastHit");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_lastHit(IntPtr L)
        {
            // Passing nil resets lastHit to a default RaycastHit. A non-nil value must unbox to
            // RaycastHit, or the cast throws.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                UICamera.lastHit = (RaycastHit)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.lastHit = new RaycastHit();
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            // Both branches push through addGameObject2Lua. Only the type name differs, and it is
            // empty when there is no object.
            if (UICamera.current == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The type tag is the fixed string "UICamera", not the object's runtime type. This
                // differs from FindCameraForLayer, which defaults to the runtime type name.
                LuaStatic.addGameObject2Lua(L, UICamera.current, "UICamera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // This is a direct cast, so a non-nil argument of another type throws
                // InvalidCastException. The instance accessors instead reject such an argument
                // through 'as' and raise a Lua error.
                UICamera.current = (UICamera)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.current = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentCamera(IntPtr L)
        {
            // Camera is a UnityEngine.Object, so this comparison uses Unity's overloaded equality.
            // A destroyed camera also counts as null and goes through the empty-name branch.
            if (UICamera.currentCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.currentCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_currentCamera(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Anything other than nil must resolve to a Camera, or the cast throws. Passing
                // nil clears the static reference.
                UICamera.currentCamera = (Camera)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.currentCamera = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentScheme(IntPtr L)
        {
            // ControlScheme is exchanged as its integer value in both directions.
            LuaDLL.lua_pushinteger(L, (int)UICamera.currentScheme);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_currentScheme(IntPtr L)
        {
            // There is no range check, so any integer read from index 1 becomes the scheme. A
            // non-numeric value reads as 0.
            UICamera.currentScheme = (UICamera.ControlScheme)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentTouchID(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UICamera.currentTouchID);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_currentTouchID(IntPtr L)
        {
            // The touch ID is read from index 1. A non-numeric argument becomes ID 0.
            UICamera.currentTouchID = (int)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentKey(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UICamera.currentKey);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_currentKey(IntPtr L)
        {
            // Accepts the numeric KeyCode at index 1, cast without validation like the submit and
            // cancel keys.
            UICamera.currentKey = (KeyCode)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentRay(IntPtr L)
        {
            // currentRay has only a getter. Register publishes no set_currentRay, so Lua cannot
            // replace it, and because Ray is a struct, Lua receives a boxed copy.
            LuaStatic.addGameObject2Lua(L, UICamera.currentRay, "Ray");
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_currentTouch(IntPtr L)
        {
            if (UICamera.currentTouch == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.currentTouch, "MouseOrTouch");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_currentTouch(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Passing nil clears the current touch. Any other argument must resolve to a
                // UICamera.MouseOrTouch, or the cast throws.
                UICamera.currentTouch = (UICamera.MouseOrTouch)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.currentTouch = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_inputHasFocus(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UICamera.inputHasFocus);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_inputHasFocus(IntPtr L)
        {
            // This static flag is set with the same truthiness rule as the other boolean setters,
            // reading index 1.
            UICamera.inputHasFocus = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_genericEventHandler(IntPtr L)
        {
            // GameObject is a UnityEngine.Object, so a destroyed handler also takes the empty-name
            // branch.
            if (UICamera.genericEventHandler == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.genericEventHandler, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_genericEventHandler(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // This is a direct GameObject cast. A component or any other value passed from Lua
                // throws InvalidCastException rather than being converted to its GameObject.
                UICamera.genericEventHandler = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.genericEventHandler = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_fallThrough(IntPtr L)
        {
            if (UICamera.fallThrough == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Objects are tagged "GameObject", so Lua sees them through the GameObject
                // bindings, not a UICamera-specific type.
                LuaStatic.addGameObject2Lua(L, UICamera.fallThrough, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_fallThrough(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Only a GameObject is accepted here. Passing nil clears fallThrough.
                UICamera.fallThrough = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.fallThrough = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_cachedCamera(IntPtr L)
        {
            // cachedCamera is instance data, so this getter goes back to the self-checking pattern
            // and raises an error for a missing UICamera before looking at the camera.
            UICamera obj = Funcs.GetObj(L, 1) as UICamera;

            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A missing or destroyed Camera is pushed through the empty-name path rather than
            // raising an error. Only a missing UICamera raises.
            if (obj.cachedCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.cachedCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isDragging(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UICamera.isDragging);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isDragging(IntPtr L)
        {
            // Lua can overwrite the static dragging flag directly. The value comes from index 1
            // under the boolean rules.
            UICamera.isDragging = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_hoveredObject(IntPtr L)
        {
            if (UICamera.hoveredObject == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // Like the other GameObject getters, this tags the object "GameObject". A
                // destroyed object goes through the empty-name branch instead.
                LuaStatic.addGameObject2Lua(L, UICamera.hoveredObject, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_hoveredObject(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Passing nil clears hoveredObject. A non-GameObject value makes the cast throw.
                UICamera.hoveredObject = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.hoveredObject = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_selectedObject(IntPtr L)
        {
            if (UICamera.selectedObject == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.selectedObject, "GameObject");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_selectedObject(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // selectedObject is written directly from Lua with the same cast and nil handling
                // as hoveredObject.
                UICamera.selectedObject = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                UICamera.selectedObject = null;
            }
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_touchCount(IntPtr L)
        {
            // touchCount and dragCount are read-only from Lua, because Register publishes getters
            // for them and no setters.
            LuaDLL.lua_pushinteger(L, UICamera.touchCount);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_dragCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UICamera.dragCount);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mainCamera(IntPtr L)
        {
            // mainCamera is exposed read-only, and a destroyed camera goes through the empty-name
            // branch.
            if (UICamera.mainCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UICamera.mainCamera, "Camera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_eventHandler(IntPtr L)
        {
            if (UICamera.eventHandler == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // The static eventHandler is tagged "UICamera", so Lua can use the same accessors
                // on it as on any UICamera instance.
                LuaStatic.addGameObject2Lua(L, UICamera.eventHandler, "UICamera");
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int IsPressed(IntPtr L)
        {
            // A nil argument is passed on as null, so UICamera.IsPressed is asked about no object.
            // Any other value must be a GameObject, or the cast throws.
            GameObject o = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                o = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                o = null;
            }
            // The boolean result is the single value returned to Lua.
            bool ret = UICamera.IsPressed(o);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Raycast(IntPtr L)
        {
            Vector3 o;
			o=new Vector3();
			Vector3 o2;
			o2=new Vector3();
			// o is assigned twice before use, and the value that reaches UICamera.Raycast is just
			// the Vector3 read from index 1. Only the boolean outcome is pushed back.
			o2 = (Vector3)LuaStatic.ReadVector3FromLua(L, 1);
            o = o2;
            bool ret = UICamera.Raycast(o);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int IsHighlighted(IntPtr L)
        {
            GameObject o = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                o = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                o = null;
            }
            // Uses the same nil-to-null handling as IsPressed, and pushes one boolean.
            bool ret = UICamera.IsHighlighted(o);
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int FindCameraForLayer(IntPtr L)
        {
            int o;
			o=0;
            // The layer arrives as an integer at index 1, and a non-number reads as layer 0.
            o = (int)LuaDLL.lua_tointeger(L, 1);
            UICamera go = UICamera.FindCameraForLayer(o);
            // The tag defaults to the runtime type's short name, so a subclass of UICamera is
            // tagged with the subclass name, and the optional second argument overrides it. For
            // example, FindCameraForLayer(5) finding a plain UICamera tags it "UICamera", while
            // FindCameraForLayer(5, "MyCam") tags it "MyCam".
            string name = go == null ? string.Empty : go.GetType().Name;
            // lua_isstring is also true for numbers, so a numeric second argument such as 3
            // becomes the tag "3".
            if (LuaDLL.lua_isstring(L, 2))
            {
                name = LuaDLL.lua_tostring(L, 2);
            }
            // When no camera is found for the layer, any override name is ignored and the
            // empty-name path is used.
            if (go == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, go, name);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Notify(IntPtr L)
        {
            GameObject o = null;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The target GameObject may be nil, in which case null is passed on to
                // UICamera.Notify.
                o = (GameObject)Funcs.GetObj(L, 1);
            }
            else
            {
                o = null;
            }
            string o2;
            o2 = string.Empty;
            // The message name is read from index 2 as a string. A number there is converted to
            // its string form.
            o2 = LuaDLL.lua_tostring(L, 2);
            object o3 = null;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                // The third argument is passed on untyped, as whatever object GetObj resolves, and
                // nil becomes null.
                o3 = Funcs.GetObj(L, 3);
            }
            else
            {
                o3 = null;
            }
            // Nothing is pushed, so the callback returns 0 and Lua receives no results.
            UICamera.Notify(o, o2, o3);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetMouse(IntPtr L)
        {
            int o;
			o=0;
            o = (int)LuaDLL.lua_tointeger(L, 1);
            // The integer at index 1 selects the entry. The naming and override rules for the
            // result are the same as in FindCameraForLayer, including a numeric second argument
            // becoming the tag.
            UICamera.MouseOrTouch go = UICamera.GetMouse(o);
            string name = go == null ? string.Empty : go.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                name = LuaDLL.lua_tostring(L, 2);
            }
            if (go == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, go, name);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetTouch(IntPtr L)
        {
            int o;
			o=0;
            o = (int)LuaDLL.lua_tointeger(L, 1);
            // If UICamera.GetTouch returns null, the empty-name path is used and any name argument
            // is ignored.
            UICamera.MouseOrTouch go = UICamera.GetTouch(o);
            string name = go == null ? string.Empty : go.GetType().Name;
            if (LuaDLL.lua_isstring(L, 2))
            {
                name = LuaDLL.lua_tostring(L, 2);
            }
            if (go == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, go, name);
            }
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int RemoveTouch(IntPtr L)
        {
            int o;
			o=0;
            o = (int)LuaDLL.lua_tointeger(L, 1);
            // The integer ID at index 1 is passed on. Nothing is pushed back.
            UICamera.RemoveTouch(o);
            return 0;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Takes the raw userdata address at index 1 and uses it as the key into the shared
            // objs dictionary. Only addresses registered there can report false.
            IntPtr ptrObj = LuaDLL.lua_touserdata(L, 1);
            UICamera obj = null;
            object res = null;
            if (objs.TryGetValue(ptrObj.ToInt64(), out res))
            {
                // A registered entry must be a UICamera, or the cast throws. If the stored
                // reference compares equal to null, the result is true.
                obj = (UICamera)res;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                // An address with no entry counts as nil, for example once its entry has been
                // removed from objs.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        public static void Register(IntPtr L)
        {
            // Starts the method table that every entry below is written into. Each pair pushes a
            // delegate-wrapped callback and stores it under its Lua name at index -2, which is the
            // table while the function sits on top.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_eventType));
            LuaDLL.lua_setfield(L, -2, "get_eventType");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_eventType));
            LuaDLL.lua_setfield(L, -2, "set_eventType");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_eventReceiverMask));
            LuaDLL.lua_setfield(L, -2, "get_eventReceiverMask");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_eventReceiverMask));
            LuaDLL.lua_setfield(L, -2, "set_eventReceiverMask");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_debug));
            LuaDLL.lua_setfield(L, -2, "get_debug");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_debug));
            LuaDLL.lua_setfield(L, -2, "set_debug");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useMouse));
            LuaDLL.lua_setfield(L, -2, "get_useMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useMouse));
            LuaDLL.lua_setfield(L, -2, "set_useMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useTouch));
            LuaDLL.lua_setfield(L, -2, "get_useTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useTouch));
            LuaDLL.lua_setfield(L, -2, "set_useTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_allowMultiTouch));
            LuaDLL.lua_setfield(L, -2, "get_allowMultiTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_allowMultiTouch));
            LuaDLL.lua_setfield(L, -2, "set_allowMultiTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useKeyboard));
            LuaDLL.lua_setfield(L, -2, "get_useKeyboard");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useKeyboard));
            LuaDLL.lua_setfield(L, -2, "set_useKeyboard");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_useController));
            LuaDLL.lua_setfield(L, -2, "get_useController");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_useController));
            LuaDLL.lua_setfield(L, -2, "set_useController");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_stickyTooltip));
            LuaDLL.lua_setfield(L, -2, "get_stickyTooltip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_stickyTooltip));
            LuaDLL.lua_setfield(L, -2, "set_stickyTooltip");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_tooltipDelay));
            LuaDLL.lua_setfield(L, -2, "get_tooltipDelay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_tooltipDelay));
            LuaDLL.lua_setfield(L, -2, "set_tooltipDelay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mouseDragThreshold));
            LuaDLL.lua_setfield(L, -2, "get_mouseDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mouseDragThreshold));
            LuaDLL.lua_setfield(L, -2, "set_mouseDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mouseClickThreshold));
            LuaDLL.lua_setfield(L, -2, "get_mouseClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_mouseClickThreshold));
            LuaDLL.lua_setfield(L, -2, "set_mouseClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_touchDragThreshold));
            LuaDLL.lua_setfield(L, -2, "get_touchDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_touchDragThreshold));
            LuaDLL.lua_setfield(L, -2, "set_touchDragThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_touchClickThreshold));
            LuaDLL.lua_setfield(L, -2, "get_touchClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_touchClickThreshold));
            LuaDLL.lua_setfield(L, -2, "set_touchClickThreshold");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_rangeDistance));
            LuaDLL.lua_setfield(L, -2, "get_rangeDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_rangeDistance));
            LuaDLL.lua_setfield(L, -2, "set_rangeDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_scrollAxisName));
            LuaDLL.lua_setfield(L, -2, "get_scrollAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_scrollAxisName));
            LuaDLL.lua_setfield(L, -2, "set_scrollAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_verticalAxisName));
            LuaDLL.lua_setfield(L, -2, "get_verticalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_verticalAxisName));
            LuaDLL.lua_setfield(L, -2, "set_verticalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_horizontalAxisName));
            LuaDLL.lua_setfield(L, -2, "get_horizontalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_horizontalAxisName));
            LuaDLL.lua_setfield(L, -2, "set_horizontalAxisName");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_submitKey0));
            LuaDLL.lua_setfield(L, -2, "get_submitKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_submitKey0));
            LuaDLL.lua_setfield(L, -2, "set_submitKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_submitKey1));
            LuaDLL.lua_setfield(L, -2, "get_submitKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_submitKey1));
            LuaDLL.lua_setfield(L, -2, "set_submitKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cancelKey0));
            LuaDLL.lua_setfield(L, -2, "get_cancelKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cancelKey0));
            LuaDLL.lua_setfield(L, -2, "set_cancelKey0");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cancelKey1));
            LuaDLL.lua_setfield(L, -2, "get_cancelKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_cancelKey1));
            LuaDLL.lua_setfield(L, -2, "set_cancelKey1");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_showTooltips));
            LuaDLL.lua_setfield(L, -2, "get_showTooltips");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_showTooltips));
            LuaDLL.lua_setfield(L, -2, "set_showTooltips");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lastTouchPosition));
            LuaDLL.lua_setfield(L, -2, "get_lastTouchPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lastTouchPosition));
            LuaDLL.lua_setfield(L, -2, "set_lastTouchPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lastWorldPosition));
            LuaDLL.lua_setfield(L, -2, "get_lastWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lastWorldPosition));
            LuaDLL.lua_setfield(L, -2, "set_lastWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_lastHit));
            LuaDLL.lua_setfield(L, -2, "get_lastHit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_lastHit));
            LuaDLL.lua_setfield(L, -2, "set_lastHit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentCamera));
            LuaDLL.lua_setfield(L, -2, "get_currentCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_currentCamera));
            LuaDLL.lua_setfield(L, -2, "set_currentCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentScheme));
            LuaDLL.lua_setfield(L, -2, "get_currentScheme");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_currentScheme));
            LuaDLL.lua_setfield(L, -2, "set_currentScheme");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentTouchID));
            LuaDLL.lua_setfield(L, -2, "get_currentTouchID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_currentTouchID));
            LuaDLL.lua_setfield(L, -2, "set_currentTouchID");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentKey));
            LuaDLL.lua_setfield(L, -2, "get_currentKey");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_currentKey));
            LuaDLL.lua_setfield(L, -2, "set_currentKey");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentRay));
            LuaDLL.lua_setfield(L, -2, "get_currentRay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_currentTouch));
            LuaDLL.lua_setfield(L, -2, "get_currentTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_currentTouch));
            LuaDLL.lua_setfield(L, -2, "set_currentTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_inputHasFocus));
            LuaDLL.lua_setfield(L, -2, "get_inputHasFocus");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_inputHasFocus));
            LuaDLL.lua_setfield(L, -2, "set_inputHasFocus");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_genericEventHandler));
            LuaDLL.lua_setfield(L, -2, "get_genericEventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_genericEventHandler));
            LuaDLL.lua_setfield(L, -2, "set_genericEventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_fallThrough));
            LuaDLL.lua_setfield(L, -2, "get_fallThrough");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_fallThrough));
            LuaDLL.lua_setfield(L, -2, "set_fallThrough");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cachedCamera));
            LuaDLL.lua_setfield(L, -2, "get_cachedCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isDragging));
            LuaDLL.lua_setfield(L, -2, "get_isDragging");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isDragging));
            LuaDLL.lua_setfield(L, -2, "set_isDragging");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_hoveredObject));
            LuaDLL.lua_setfield(L, -2, "get_hoveredObject");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_hoveredObject));
            LuaDLL.lua_setfield(L, -2, "set_hoveredObject");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_selectedObject));
            LuaDLL.lua_setfield(L, -2, "get_selectedObject");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_selectedObject));
            LuaDLL.lua_setfield(L, -2, "set_selectedObject");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_touchCount));
            LuaDLL.lua_setfield(L, -2, "get_touchCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_dragCount));
            LuaDLL.lua_setfield(L, -2, "get_dragCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_mainCamera));
            LuaDLL.lua_setfield(L, -2, "get_mainCamera");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_eventHandler));
            LuaDLL.lua_setfield(L, -2, "get_eventHandler");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IsPressed));
            LuaDLL.lua_setfield(L, -2, "IsPressed");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Raycast));
            LuaDLL.lua_setfield(L, -2, "Raycast");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(IsHighlighted));
            LuaDLL.lua_setfield(L, -2, "IsHighlighted");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(FindCameraForLayer));
            LuaDLL.lua_setfield(L, -2, "FindCameraForLayer");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Notify));
            LuaDLL.lua_setfield(L, -2, "Notify");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetMouse));
            LuaDLL.lua_setfield(L, -2, "GetMouse");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetTouch));
            LuaDLL.lua_setfield(L, -2, "GetTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(RemoveTouch));
            LuaDLL.lua_setfield(L, -2, "RemoveTouch");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind is the only entry backed by a LuaStatic function rather than a callback from
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // After the loop, the stack holds only the method table T. Duplicating it and calling
            // setglobal stores T as mtUICamera and pops the copy, leaving T.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUICamera");
            // A second table P is created. Copying T, now at -2, onto the top and calling setfield
            // at -2 sets P.__index to T, so when P serves as a metatable, missing keys are looked
            // up in T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // setglobal pops P into mtpUICamera, and the final pop removes T, leaving the stack as
            // it was on entry.
            LuaDLL.lua_setglobal(L, "mtpUICamera");
            LuaDLL.lua_pop(L, 1);
        }
        
        public static void SetMtLink(IntPtr L)
        {
            // Requires Register to have run first, since it fetches mtUICamera, and
            // mtpMonoBehaviour must also be set by then. setmetatable pops mtpMonoBehaviour and
            // makes it T's metatable, so lookups missing in T fall through its __index to the
            // MonoBehaviour table.
            LuaDLL.lua_getglobal(L, "mtUICamera");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
            // Builds a new table N that carries a name and a __gc entry. The __gc entry takes
            // effect only while N is the metatable of a userdata.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UICamera");
            LuaDLL.lua_setfield(L, -2, "name");            
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // The stack is now T, N, C (a fresh table), then the createcstable function. Each push
            // shifts the indexes by one, so each pushvalue at -4 copies the next of T, N and C,
            // and the call receives (T, N, C).
            LuaDLL.lua_pushvalue(L, -1 - 3);
            LuaDLL.lua_pushvalue(L, -1 - 3);
            LuaDLL.lua_pushvalue(L, -1 - 3);
            // pcall consumes the function and its three arguments and requests no results, leaving
            // T, N and C on the stack.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // setmetatable at -2 pops C and makes it N's metatable. setglobal then pops N into the
            // global UICamera, and the last pop removes T, restoring the stack.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UICamera");
            LuaDLL.lua_pop(L, 1);
        } 
    }
}
