/*
 * Exposes UnityEngine.AnimationEvent to Lua as static lua_CFunction callbacks: one getter and,
 * except for animationState, one setter per event property, plus a constructor callback. Every
 * callback takes the event from stack slot 1 through Funcs.GetObj and raises a Lua error with a
 * "nullobj call" traceback when that slot holds no AnimationEvent. Register collects the callbacks
 * into the global method table mtAnimationEvent and builds mtpAnimationEvent, whose __index refers
 * to it. SetMtLink must follow Register; it builds the global AnimationEvent class table, but
 * unlike the clip wrapper it gives the method table no parent metatable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface{
	/// <summary>
	/// Holds only static callbacks and registration code; instances carry no state.
	/// </summary>
	public class LuaAnimationEvent
	{
		public LuaAnimationEvent()
		{            
		}
        
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs; nothing in this class reads
        /// it.
        /// </summary>
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;        
        /// <summary>
        /// Read-only from Lua, since Register adds no matching setter. A null state is handed to
        /// addGameObject2Lua with an empty type name instead of the "AnimationState" tag.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_animationState(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L,1) as AnimationEvent;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            if (o.animationState == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.animationState, "AnimationState");
            }
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_floatParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.floatParameter);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_floatParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The double from lua_tonumber is narrowed to float, so values beyond float precision
            // are rounded on the way in.
            o.floatParameter = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_functionName(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the name string exactly as stored on the event.
            LuaDLL.lua_pushstring(L, o.functionName);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_functionName(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Stores whatever lua_tostring returns for slot 2; no check is made that the name
            // matches a method.
            o.functionName = LuaDLL.lua_tostring(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_intParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the int parameter as a Lua integer.
            LuaDLL.lua_pushinteger(L, o.intParameter);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_intParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Setters return 0 because they push nothing back.
            o.intParameter = LuaDLL.lua_tointeger(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_messageOptions(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The enum crosses as its integer value: SendMessageOptions.RequireReceiver is 0 and
            // DontRequireReceiver is 1.
            LuaDLL.lua_pushinteger(L, (int)o.messageOptions);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_messageOptions(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Casts the integer straight to SendMessageOptions; for example, passing 1 from Lua
            // selects DontRequireReceiver.
            o.messageOptions = (SendMessageOptions)LuaDLL.lua_tointeger(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_objectReferenceParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L,1) as AnimationEvent;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A null reference is handed over with an empty type name; otherwise the object is
            // tagged "Object" whatever its runtime type.
            if (o.objectReferenceParameter == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.objectReferenceParameter, "Object");
            }
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_objectReferenceParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L,1) as AnimationEvent;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil clears the reference; any other value is cast to UnityEngine.Object, named in
            // full because Object alone would be ambiguous with System.Object under these using
            // directives.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.objectReferenceParameter = (UnityEngine.Object)Funcs.GetObj(L, 2);
            }
            else
            {
                o.objectReferenceParameter = null;
            }
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_stringParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the string parameter exactly as stored on the event.
            LuaDLL.lua_pushstring(L, o.stringParameter);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_stringParameter(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Replaces the string parameter with the slot 2 value as returned by lua_tostring.
            o.stringParameter = LuaDLL.lua_tostring(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_time(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // Pushes the event time widened to a Lua number.
            LuaDLL.lua_pushnumber(L, o.time);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_time(IntPtr L)
        {	
            AnimationEvent o = Funcs.GetObj(L, 1) as AnimationEvent;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Time arrives as a Lua number and is narrowed to float before being stored.
            o.time = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;		
        }

        /// <summary>
        /// Constructs a fresh event with default field values and pushes it under the type name
        /// "AnimationEvent".
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int AnimationEvent(IntPtr L)
        {
            AnimationEvent o = new AnimationEvent();
            LuaStatic.addGameObject2Lua(L, o, "AnimationEvent");
            return 1;
        }


        /// <summary>
        /// Leaves the stack as it found it: the method table is filled, published twice through the
        /// duplicate made below, and popped at the end.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);			
            LuaDLL.lua_pushstdcallcfunction(L, get_animationState);
            LuaDLL.lua_setfield(L, -2, "get_animationState");
            LuaDLL.lua_pushstdcallcfunction(L, get_floatParameter);
            LuaDLL.lua_setfield(L, -2, "get_floatParameter");
            LuaDLL.lua_pushstdcallcfunction(L, set_floatParameter);
            LuaDLL.lua_setfield(L, -2, "set_floatParameter");
            LuaDLL.lua_pushstdcallcfunction(L, get_functionName);
            LuaDLL.lua_setfield(L, -2, "get_functionName");
            LuaDLL.lua_pushstdcallcfunction(L, set_functionName);
            LuaDLL.lua_setfield(L, -2, "set_functionName");
            LuaDLL.lua_pushstdcallcfunction(L, get_intParameter);
            LuaDLL.lua_setfield(L, -2, "get_intParameter");
            LuaDLL.lua_pushstdcallcfunction(L, set_intParameter);
            LuaDLL.lua_setfield(L, -2, "set_intParameter");
            LuaDLL.lua_pushstdcallcfunction(L, get_messageOptions);
            LuaDLL.lua_setfield(L, -2, "get_messageOptions");
            LuaDLL.lua_pushstdcallcfunction(L, set_messageOptions);
            LuaDLL.lua_setfield(L, -2, "set_messageOptions");
            LuaDLL.lua_pushstdcallcfunction(L, get_objectReferenceParameter);
            LuaDLL.lua_setfield(L, -2, "get_objectReferenceParameter");
            LuaDLL.lua_pushstdcallcfunction(L, set_objectReferenceParameter);
            LuaDLL.lua_setfield(L, -2, "set_objectReferenceParameter");
            LuaDLL.lua_pushstdcallcfunction(L, get_stringParameter);
            LuaDLL.lua_setfield(L, -2, "get_stringParameter");
            LuaDLL.lua_pushstdcallcfunction(L, set_stringParameter);
            LuaDLL.lua_setfield(L, -2, "set_stringParameter");
            LuaDLL.lua_pushstdcallcfunction(L, get_time);
            LuaDLL.lua_setfield(L, -2, "get_time");
            LuaDLL.lua_pushstdcallcfunction(L, set_time);
            LuaDLL.lua_setfield(L, -2, "set_time");
            LuaDLL.lua_pushstdcallcfunction(L, AnimationEvent);
            LuaDLL.lua_setfield(L, -2, "AnimationEvent");
            
            // Adds "unbind", handled by LuaStatic.removeGameObjectFrameCache, next to the property
            // callbacks.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind"); 
            // The copy is consumed by lua_setglobal, keeping the original for the __index
            // assignment below.
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L,  "mtAnimationEvent");

            // mtpAnimationEvent is a table whose __index is the method table, so tables given it
            // as metatable resolve the callbacks.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L,  "mtpAnimationEvent");


			// Removes the method table left over from the start of Register.
			LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Must run after Register, since it reads the mtAnimationEvent global.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationEvent");
            // The method table is pushed and left without a metatable here; the new table above it
            // becomes the AnimationEvent class table, given a name and a __gc handler.
            LuaDLL.lua_newtable(L);
            
            LuaDLL.lua_pushstring(L, "AnimationEvent");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Each lua_pushvalue(L, -4) copies the item three places down, so createcstable gets
            // the method table, the class table and the empty table in that order; its results are
            // dropped.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the empty table into the class table's metatable, then publishes the class
            // table as the global AnimationEvent.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimationEvent");


            // Pops the method table, so the stack ends balanced.
            LuaDLL.lua_pop(L, 1);
        }
	}
}
