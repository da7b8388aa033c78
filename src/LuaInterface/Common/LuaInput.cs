/*
 * Exposes Unity's static Input API to Lua as C callbacks that read arguments from the Lua stack,
 * call the matching UnityEngine.Input member and push the result back. Register builds one table
 * holding every callback under its Lua-facing name, publishes it as the global mtInput, and
 * publishes a second table, mtpInput, whose __index points at that same function table. SetMtLink
 * must run after Register because it reads mtInput back from the globals to build the
 * script-visible global Input table. Structs such as Touch, AccelerationEvent, Gyroscope and
 * Compass go through LuaStatic.addGameObject2Lua, while vectors go through LuaStatic's vector
 * writers and readers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using LuaInterface;

using Object = UnityEngine.Object;

namespace LuaInterface
{
    /// <summary>
    /// Holds only static members, so all state lives in the Lua state passed to each callback and
    /// in Unity's own Input class.
    /// </summary>
    public class LuaInput
    {
		/// <summary>
		/// Set once at type initialization to the same dictionary object that LuaStatic.objs refers
		/// to then; if LuaStatic.objs is later assigned a new dictionary, this field keeps the old
		/// one.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Every callback carries this attribute so that ahead-of-time compiled platforms can hand
		/// the static method to native Lua as a function pointer; the int returned is the number of
		/// values left on the Lua stack as results.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_compensateSensors(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.compensateSensors);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_compensateSensors(IntPtr L)
        {
            // Setters take the new value from stack slot 1 and return 0 results; lua_toboolean
            // treats only nil and false as false, so a Lua 0 or empty string turns the flag on.
            UnityEngine.Input.compensateSensors = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isGyroAvailable(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.isGyroAvailable);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_gyro(IntPtr L)
        {
            // When gyro is null, null is still handed over with an empty class name, so the getter
            // pushes one result on both branches and its return count of 1 holds either way.
            if (UnityEngine.Input.gyro == null)
				LuaStatic.addGameObject2Lua(L, null, System.String.Empty);
			else
			{
				LuaStatic.addGameObject2Lua(L, UnityEngine.Input.gyro, "Gyroscope");
			}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mousePosition(IntPtr L)
        {
            LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.mousePosition);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mouseScrollDelta(IntPtr L)
        {
            // mouseScrollDelta is a Vector2 and is widened to Vector3 by Unity's implicit
            // conversion, so Lua receives a three-component value with z set to 0.
            LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.mouseScrollDelta);
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_mousePresent(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.mousePresent);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_simulateMouseWithTouches(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.simulateMouseWithTouches);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_simulateMouseWithTouches(IntPtr L)
        {
            UnityEngine.Input.simulateMouseWithTouches = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_anyKey(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.anyKey);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_anyKeyDown(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.anyKeyDown);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_inputString(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Input.inputString);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_acceleration(IntPtr L)
        {
            LuaStatic.WriteVector3ToLua(L, UnityEngine.Input.acceleration);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_accelerationEvents(IntPtr L)
		{
			// idx counts from 0 and is incremented before use, so the Lua table is a sequence
			// starting at key 1, as Lua's # operator and ipairs expect.
			int idx = 0;
			// The result table sits at the top of the stack for the whole loop and is the single
			// value returned; with no events it is returned empty.
			LuaDLL.lua_newtable(L);
			foreach (var o in UnityEngine.Input.accelerationEvents)
			{
				// This loop relies on addGameObject2Lua leaving exactly one value on the stack;
				// any other count would shift the -2 and -3 offsets below.
				LuaStatic.addGameObject2Lua(L, o, "AccelerationEvent");
				idx++;
				LuaDLL.lua_pushnumber(L, idx);
				// lua_insert moves the just-pushed key under the value so settable sees table,
				// key, value. Trace for the first event: stack [t, ev] becomes [t, ev, 1], then
				// [t, 1, ev], and lua_settable(-3) stores t[1] = ev and pops both, leaving [t] for
				// the next pass.
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_accelerationEventCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UnityEngine.Input.accelerationEventCount);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_touches(IntPtr L)
		{
			int idx = 0;
			LuaDLL.lua_newtable(L);
			// Same table-building pattern as get_accelerationEvents: each Touch is pushed, keyed
			// by its 1-based position and stored, so Lua gets a sequence that matches Unity's
			// touches order.
			foreach (var o in UnityEngine.Input.touches)
			{
				LuaStatic.addGameObject2Lua(L, o, "Touch");
				idx++;
				LuaDLL.lua_pushnumber(L, idx);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_touchCount(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, UnityEngine.Input.touchCount);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_eatKeyPressOnTextFieldFocus(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.eatKeyPressOnTextFieldFocus);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_eatKeyPressOnTextFieldFocus(IntPtr L)
        {
            UnityEngine.Input.eatKeyPressOnTextFieldFocus = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_touchSupported(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.touchSupported);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_multiTouchEnabled(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.multiTouchEnabled);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_multiTouchEnabled(IntPtr L)
        {
            UnityEngine.Input.multiTouchEnabled = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_compass(IntPtr L)
        {
         	// Mirrors get_gyro: a null compass is still pushed with an empty class name so exactly
         	// one result is returned.
         	if (UnityEngine.Input.compass == null)
				LuaStatic.addGameObject2Lua(L, null, System.String.Empty);
			else
			{
				LuaStatic.addGameObject2Lua(L, UnityEngine.Input.compass, "Compass");
			}
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_deviceOrientation(IntPtr L)
        {
            // Enum values cross into Lua as their underlying integers, so Lua code compares
            // against the numeric DeviceOrientation values rather than names.
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Input.deviceOrientation);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_imeCompositionMode(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, (int)UnityEngine.Input.imeCompositionMode);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_imeCompositionMode(IntPtr L)
        {
            // The integer from slot 1 is cast directly to IMECompositionMode, so Lua must pass the
            // enum's numeric value; a non-number gives lua_tointeger's 0.
            UnityEngine.Input.imeCompositionMode = (UnityEngine.IMECompositionMode)LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_compositionString(IntPtr L)
        {
            LuaDLL.lua_pushstring(L, UnityEngine.Input.compositionString);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_imeIsSelected(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, UnityEngine.Input.imeIsSelected);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_compositionCursorPos(IntPtr L)
        {
            LuaStatic.WriteVector2ToLua(L, UnityEngine.Input.compositionCursorPos);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_compositionCursorPos(IntPtr L)
        {
            UnityEngine.Vector2 v2 = default(UnityEngine.Vector2);
            
			// Reads the Vector2 from stack slot 1 through LuaStatic and casts the returned value
			// to Vector2; the earlier default assignment is overwritten before use.
			v2 = (UnityEngine.Vector2)LuaStatic.ReadVector2FromLua(L, 1);
            UnityEngine.Input.compositionCursorPos = v2;
            return 0;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetAxis(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			// The axis name comes from slot 1 as a string; the resulting float is pushed as a Lua
			// number, so GetAxis and GetAxisRaw both return exactly one value.
			arg0 = LuaDLL.lua_tostring(L, 1);
            Single o = UnityEngine.Input.GetAxis(arg0);
            LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetAxisRaw(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			arg0 = LuaDLL.lua_tostring(L, 1);
            Single o = UnityEngine.Input.GetAxisRaw(arg0);
			LuaDLL.lua_pushnumber(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetButton(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			// The three button queries share this shape: a virtual button name from slot 1 and a
			// single boolean pushed back.
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetButton(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetButtonDown(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetButtonDown(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetButtonUp(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetButtonUp(arg0);
			LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKey(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			// String overload of GetKey: slot 1 is a key name. The KeyCode overload is registered
			// separately as GetKey_2 because one table field can hold only one function, so Lua
			// code picks the variant by its name.
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetKey(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKey_2(IntPtr L)
        {
            UnityEngine.KeyCode arg0 = (UnityEngine.KeyCode)0;
            
			// KeyCode overload: slot 1 must hold the KeyCode's numeric value, which is cast to the
			// enum as is.
			arg0 = (UnityEngine.KeyCode)LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetKey(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKeyDown(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			// GetKeyDown and GetKeyUp follow the same split as GetKey: the plain name takes a key
			// name string and the _2 variant takes a numeric KeyCode.
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetKeyDown(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKeyDown_2(IntPtr L)
        {
            UnityEngine.KeyCode arg0 = (UnityEngine.KeyCode)0;
            
			arg0 = (UnityEngine.KeyCode)LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetKeyDown(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKeyUp(IntPtr L)
        {
            System.String arg0 = default(System.String);
            
			arg0 = LuaDLL.lua_tostring(L, 1);
            Boolean o = UnityEngine.Input.GetKeyUp(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetKeyUp_2(IntPtr L)
        {
            UnityEngine.KeyCode arg0 = (UnityEngine.KeyCode)0;
            
			arg0 = (UnityEngine.KeyCode)LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetKeyUp(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetJoystickNames(IntPtr L)
        {
            // Builds a 1-based Lua sequence of joystick names with the same push, key, insert and
            // settable steps as get_touches; an empty array yields an empty table.
            string[] o = UnityEngine.Input.GetJoystickNames();
			int idx = 0;
			LuaDLL.lua_newtable(L);
			foreach (var s in o)
			{
				LuaDLL.lua_pushstring(L, s);
				idx++;
				LuaDLL.lua_pushnumber(L, idx);
				LuaDLL.lua_insert(L, -2);
				LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetMouseButton(IntPtr L)
        {
            Int32 arg0 = default(Int32);
            
			// The mouse button index is read as an integer from slot 1 and passed to Unity
			// unchanged.
			arg0 = LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetMouseButton(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetMouseButtonDown(IntPtr L)
        {
            Int32 arg0 = default(Int32);
            
			arg0 = LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetMouseButtonDown(arg0);
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetMouseButtonUp(IntPtr L)
        {
            Int32 arg0 = default(Int32);
            
			arg0 = LuaDLL.lua_tointeger(L, 1);
            Boolean o = UnityEngine.Input.GetMouseButtonUp(arg0);
			LuaDLL.lua_pushboolean(L, o);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ResetInputAxes(IntPtr L)
        {
            // Takes no arguments and returns no results, so Lua sees nothing from the call.
            UnityEngine.Input.ResetInputAxes();
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetAccelerationEvent(IntPtr L)
        {
            int index = 0;
            // The index is passed straight to Unity, which decides what happens when it is out of
            // range; the 0 initializer is overwritten at once.
            index = LuaDLL.lua_tointeger(L, 1);
            UnityEngine.AccelerationEvent o = UnityEngine.Input.GetAccelerationEvent(index);
			// The class name defaults to the struct's runtime type name; an optional slot 2
			// overrides it. lua_isstring is also true for numbers, so a number at slot 2 is
			// converted and used as the name.
			System.String className = o.GetType().Name;
			if (LuaDLL.lua_isstring(L, 2))
				className = LuaDLL.lua_tostring(L, 2);
            LuaStatic.addGameObject2Lua(L, o, className);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int GetTouch(IntPtr L)
        {
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 1);
            // Same pattern as GetAccelerationEvent, with the optional class name in slot 2 and the
            // Touch type's name as the default.
            UnityEngine.Touch o = UnityEngine.Input.GetTouch(index);
			System.String className = o.GetType().Name;
			if (LuaDLL.lua_isstring(L, 2))
				className = LuaDLL.lua_tostring(L, 2);
            LuaStatic.addGameObject2Lua(L, o, className);
            return 1;
        }

        /// <summary>
        /// Must run before SetMtLink, which reads the mtInput global created here; the Lua stack is
        /// left at the same height it had on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // This table stays at stack index -1 while each callback is pushed, so
            // lua_setfield(-2, name) stores the function in the table and pops it again.
            LuaDLL.lua_newtable(L);
            
			LuaDLL.lua_pushstdcallcfunction(L, get_compensateSensors);
 			LuaDLL.lua_setfield(L, -2, "get_compensateSensors");
			LuaDLL.lua_pushstdcallcfunction(L, set_compensateSensors);
 			LuaDLL.lua_setfield(L, -2, "set_compensateSensors");
			LuaDLL.lua_pushstdcallcfunction(L, get_isGyroAvailable);
 			LuaDLL.lua_setfield(L, -2, "get_isGyroAvailable");
			LuaDLL.lua_pushstdcallcfunction(L, get_gyro);
 			LuaDLL.lua_setfield(L, -2, "get_gyro");
			LuaDLL.lua_pushstdcallcfunction(L, get_mousePosition);
 			LuaDLL.lua_setfield(L, -2, "get_mousePosition");
			LuaDLL.lua_pushstdcallcfunction(L, get_mouseScrollDelta);
 			LuaDLL.lua_setfield(L, -2, "get_mouseScrollDelta");
			LuaDLL.lua_pushstdcallcfunction(L, get_mousePresent);
 			LuaDLL.lua_setfield(L, -2, "get_mousePresent");
			LuaDLL.lua_pushstdcallcfunction(L, get_simulateMouseWithTouches);
 			LuaDLL.lua_setfield(L, -2, "get_simulateMouseWithTouches");
			LuaDLL.lua_pushstdcallcfunction(L, set_simulateMouseWithTouches);
 			LuaDLL.lua_setfield(L, -2, "set_simulateMouseWithTouches");
			LuaDLL.lua_pushstdcallcfunction(L, get_anyKey);
 			LuaDLL.lua_setfield(L, -2, "get_anyKey");
			LuaDLL.lua_pushstdcallcfunction(L, get_anyKeyDown);
 			LuaDLL.lua_setfield(L, -2, "get_anyKeyDown");
			LuaDLL.lua_pushstdcallcfunction(L, get_inputString);
 			LuaDLL.lua_setfield(L, -2, "get_inputString");
			LuaDLL.lua_pushstdcallcfunction(L, get_acceleration);
 			LuaDLL.lua_setfield(L, -2, "get_acceleration");
			LuaDLL.lua_pushstdcallcfunction(L, get_accelerationEvents);
 			LuaDLL.lua_setfield(L, -2, "get_accelerationEvents");
			LuaDLL.lua_pushstdcallcfunction(L, get_accelerationEventCount);
 			LuaDLL.lua_setfield(L, -2, "get_accelerationEventCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_touches);
 			LuaDLL.lua_setfield(L, -2, "get_touches");
			LuaDLL.lua_pushstdcallcfunction(L, get_touchCount);
 			LuaDLL.lua_setfield(L, -2, "get_touchCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_eatKeyPressOnTextFieldFocus);
 			LuaDLL.lua_setfield(L, -2, "get_eatKeyPressOnTextFieldFocus");
			LuaDLL.lua_pushstdcallcfunction(L, set_eatKeyPressOnTextFieldFocus);
 			LuaDLL.lua_setfield(L, -2, "set_eatKeyPressOnTextFieldFocus");
			LuaDLL.lua_pushstdcallcfunction(L, get_touchSupported);
 			LuaDLL.lua_setfield(L, -2, "get_touchSupported");
			LuaDLL.lua_pushstdcallcfunction(L, get_multiTouchEnabled);
 			LuaDLL.lua_setfield(L, -2, "get_multiTouchEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, set_multiTouchEnabled);
 			LuaDLL.lua_setfield(L, -2, "set_multiTouchEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, get_compass);
 			LuaDLL.lua_setfield(L, -2, "get_compass");
			LuaDLL.lua_pushstdcallcfunction(L, get_deviceOrientation);
 			LuaDLL.lua_setfield(L, -2, "get_deviceOrientation");
			LuaDLL.lua_pushstdcallcfunction(L, get_imeCompositionMode);
 			LuaDLL.lua_setfield(L, -2, "get_imeCompositionMode");
			LuaDLL.lua_pushstdcallcfunction(L, set_imeCompositionMode);
 			LuaDLL.lua_setfield(L, -2, "set_imeCompositionMode");
			LuaDLL.lua_pushstdcallcfunction(L, get_compositionString);
 			LuaDLL.lua_setfield(L, -2, "get_compositionString");
			LuaDLL.lua_pushstdcallcfunction(L, get_imeIsSelected);
 			LuaDLL.lua_setfield(L, -2, "get_imeIsSelected");
			LuaDLL.lua_pushstdcallcfunction(L, get_compositionCursorPos);
 			LuaDLL.lua_setfield(L, -2, "get_compositionCursorPos");
			LuaDLL.lua_pushstdcallcfunction(L, set_compositionCursorPos);
 			LuaDLL.lua_setfield(L, -2, "set_compositionCursorPos");
			LuaDLL.lua_pushstdcallcfunction(L, GetAxis);
 			LuaDLL.lua_setfield(L, -2, "GetAxis");
			LuaDLL.lua_pushstdcallcfunction(L, GetAxisRaw);
 			LuaDLL.lua_setfield(L, -2, "GetAxisRaw");
			LuaDLL.lua_pushstdcallcfunction(L, GetButton);
 			LuaDLL.lua_setfield(L, -2, "GetButton");
			LuaDLL.lua_pushstdcallcfunction(L, GetButtonDown);
 			LuaDLL.lua_setfield(L, -2, "GetButtonDown");
			LuaDLL.lua_pushstdcallcfunction(L, GetButtonUp);
 			LuaDLL.lua_setfield(L, -2, "GetButtonUp");
			LuaDLL.lua_pushstdcallcfunction(L, GetKey);
 			LuaDLL.lua_setfield(L, -2, "GetKey");
			LuaDLL.lua_pushstdcallcfunction(L, GetKey_2);
 			LuaDLL.lua_setfield(L, -2, "GetKey_2");
			LuaDLL.lua_pushstdcallcfunction(L, GetKeyDown);
 			LuaDLL.lua_setfield(L, -2, "GetKeyDown");
			LuaDLL.lua_pushstdcallcfunction(L, GetKeyDown_2);
 			LuaDLL.lua_setfield(L, -2, "GetKeyDown_2");
			LuaDLL.lua_pushstdcallcfunction(L, GetKeyUp);
 			LuaDLL.lua_setfield(L, -2, "GetKeyUp");
			LuaDLL.lua_pushstdcallcfunction(L, GetKeyUp_2);
 			LuaDLL.lua_setfield(L, -2, "GetKeyUp_2");
			LuaDLL.lua_pushstdcallcfunction(L, GetJoystickNames);
 			LuaDLL.lua_setfield(L, -2, "GetJoystickNames");
			LuaDLL.lua_pushstdcallcfunction(L, GetMouseButton);
 			LuaDLL.lua_setfield(L, -2, "GetMouseButton");
			LuaDLL.lua_pushstdcallcfunction(L, GetMouseButtonDown);
 			LuaDLL.lua_setfield(L, -2, "GetMouseButtonDown");
			LuaDLL.lua_pushstdcallcfunction(L, GetMouseButtonUp);
 			LuaDLL.lua_setfield(L, -2, "GetMouseButtonUp");
			LuaDLL.lua_pushstdcallcfunction(L, ResetInputAxes);
 			LuaDLL.lua_setfield(L, -2, "ResetInputAxes");
			LuaDLL.lua_pushstdcallcfunction(L, GetAccelerationEvent);
 			LuaDLL.lua_setfield(L, -2, "GetAccelerationEvent");
			LuaDLL.lua_pushstdcallcfunction(L, GetTouch);
 			LuaDLL.lua_setfield(L, -2, "GetTouch");
			// Maps the Lua field unbind to LuaStatic.removeGameObjectFrameCache, a callback
			// defined outside this class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The function table is duplicated so that setglobal consumes the copy and the
			// original stays on the stack for the __index link below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtInput");
            LuaDLL.lua_newtable(L);

			// The new table sits at -1 and the function table at -2; copying -2 and storing it as
			// __index makes lookups that miss on mtpInput fall through to the Input callbacks.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			// Pops the __index table into the global mtpInput, leaving only the function table on
			// the stack.
			LuaDLL.lua_setglobal(L, "mtpInput");

			// Removes the function table, restoring the stack to its height on entry.
			LuaDLL.lua_pop(L, 1);

		}

        public static void SetMtLink(IntPtr L)
        {
			// Stack after the next steps: [mtInput, A, B], where A gets name "Input" and a __gc
			// entry pointing at LuaStatic.GameObjectGC.
			LuaDLL.lua_getglobal(L, "mtInput");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Input");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);

			// createcstable is looked up as a global Lua function and called with mtInput, A and
			// B; each lua_pushvalue(-4) reaches the next of the three tables because every push
			// shifts the offsets by one.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);

			// Calls with 3 arguments and 0 results; on success the function and its arguments are
			// popped, leaving [mtInput, A, B].
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// Pops B and sets it as the metatable of A, which sits at -2 before the pop, so the
			// stack becomes [mtInput, A].
			LuaDLL.lua_setmetatable(L, -2);
			// Pops A into the global Input, then the final pop removes mtInput so the stack
			// returns to its height on entry.
			LuaDLL.lua_setglobal(L, "Input");
			LuaDLL.lua_pop(L, 1);
		}
    }
}
