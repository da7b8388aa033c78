/*
 * Exposes UnityEngine.AnimationClip to Lua as static lua_CFunction callbacks. Each callback reads
 * its target clip from Lua stack slot 1 through Funcs.GetObj and pushes any result back onto the
 * same stack. Register gathers the callbacks into one method table, publishes it as the global
 * mtAnimationClip, and publishes a second table, mtpAnimationClip, whose __index points at it.
 * SetMtLink runs afterwards: it chains the method table to mtpMotion and builds the global
 * AnimationClip class table. get_isnil checks wrapped objects against the dictionary shared with
 * LuaStatic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface{
	/// <summary>
	/// Holds only static callbacks and registration code; instances carry no state.
	/// </summary>
	public class LuaAnimationClip
	{
		public LuaAnimationClip()
		{            
		}
        
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, keyed by the 64-bit value of a
        /// Lua userdata pointer, so entries added elsewhere are visible to get_isnil here.
        /// </summary>
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;        
        /// <summary>
        /// The clip is in slot 1 and any value in slot 2; the return value is the count of results
        /// pushed, 1 for getters and 0 for setters. If slot 1 holds no object or a non-clip, the
        /// as-cast yields null, and the call raises a Lua error with a "nullobj call" traceback.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_frameRate(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L,1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushnumber(L, o.frameRate);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_frameRate(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L,1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tonumber yields a double, which is narrowed to float, so a Lua 0.1 is stored as
            // the nearest float, about 0.100000001.
            o.frameRate = (float)LuaDLL.lua_tonumber(L, 2);
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_length(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L,1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            LuaDLL.lua_pushnumber(L, o.length);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_localBounds(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L,1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Bounds is a struct, so the Lua side receives a copy; editing that copy leaves the
            // clip unchanged until set_localBounds writes a value back.
            LuaStatic.addGameObject2Lua(L, o.localBounds, "Bounds");
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_localBounds(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L,1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A nil argument resets the bounds to new Bounds(), whose center and size are all
            // zero, instead of attempting a cast on a missing object.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                o.localBounds = (Bounds)Funcs.GetObj(L, 2);
            }
            else
            {
                o.localBounds = new Bounds();
            }
            return 0;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_wrapMode(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            // The enum travels as its integer value; for example WrapMode.Loop is pushed as 2, and
            // set_wrapMode turns 2 back into Loop.
            LuaDLL.lua_pushinteger(L, (int)o.wrapMode);
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_wrapMode(IntPtr L)
        {	
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o==null)
            {
                LuaStatic.traceback(L,"nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            o.wrapMode = (WrapMode)LuaDLL.lua_tointeger(L, 2);
            return 0;		
        }


        /// <summary>
        /// A nil slot 2 is passed on as a null event rather than cast.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int AddEvent(IntPtr L)
        {
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            AnimationEvent arg0;
            if (!LuaDLL.lua_isnil(L, 2))
            {
                arg0 = (AnimationEvent)Funcs.GetObj(L, 2);
            }
            else
            {
                arg0 = null;
            }
            o.AddEvent(arg0);
            
	        return 0;
        }

		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ClearCurves(IntPtr L)
        {
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            o.ClearCurves();
            
	        return 0;
        }

		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int EnsureQuaternionContinuity(IntPtr L)
        {
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            o.EnsureQuaternionContinuity();
            
	        return 0;
        }

		
        /// <summary>
        /// Maps Lua slots 2 to 5 onto SetCurve's relative path, component Type, property name and
        /// curve; nil in slot 3 or 5 becomes null, and the two strings are read as-is.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetCurve(IntPtr L)
        {
            AnimationClip o = Funcs.GetObj(L, 1) as AnimationClip;
            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }


            string arg0;
            arg0 = LuaDLL.lua_tostring(L, 2);
            
            Type arg1;
            if (!LuaDLL.lua_isnil(L, 3))
            {
                arg1 = (Type)Funcs.GetObj(L, 3);
            }
            else
            {
                arg1 = null;
            }
            
            string arg2;
            arg2 = LuaDLL.lua_tostring(L, 4);
            AnimationCurve arg3;
            if (!LuaDLL.lua_isnil(L, 5))
            {
                arg3 = (AnimationCurve)Funcs.GetObj(L, 5);
            }
            else
            {
                arg3 = null;
            }
            o.SetCurve(arg0,arg1,arg2,arg3);
            

	        return 0;
        }

		
        /// <summary>
        /// Creates a new clip on the C# side and hands it to addGameObject2Lua under the type name
        /// "AnimationClip", leaving one value on the stack.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int AnimationClip(IntPtr L)
        {
            AnimationClip o = new AnimationClip();
            LuaStatic.addGameObject2Lua(L, o, "AnimationClip");
            return 1;
        }


        /// <summary>
        /// Reads the userdata pointer in slot 1 and pushes true when no clip is registered for it
        /// or the registered clip compares equal to null.
        /// </summary>
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {            
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            AnimationClip o = null;
            object v = null;
            if (objs.TryGetValue(ptr.ToInt64(), out v))
            {
                o = (AnimationClip)v;
                // o is typed AnimationClip, so == uses UnityEngine.Object's overload, which also
                // reports a destroyed clip as null even though the dictionary entry still exists.
                LuaDLL.lua_pushboolean(L, o == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table on top of the stack; each pushstdcallcfunction and
        /// lua_setfield(-2) pair stores one callback under its name and pops it, leaving the table
        /// at -1.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);			
            LuaDLL.lua_pushstdcallcfunction(L, get_frameRate);
            LuaDLL.lua_setfield(L, -2, "get_frameRate");
            LuaDLL.lua_pushstdcallcfunction(L, set_frameRate);
            LuaDLL.lua_setfield(L, -2, "set_frameRate");
            LuaDLL.lua_pushstdcallcfunction(L, get_length);
            LuaDLL.lua_setfield(L, -2, "get_length");
            LuaDLL.lua_pushstdcallcfunction(L, get_localBounds);
            LuaDLL.lua_setfield(L, -2, "get_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, set_localBounds);
            LuaDLL.lua_setfield(L, -2, "set_localBounds");
            LuaDLL.lua_pushstdcallcfunction(L, get_wrapMode);
            LuaDLL.lua_setfield(L, -2, "get_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, set_wrapMode);
            LuaDLL.lua_setfield(L, -2, "set_wrapMode");
            LuaDLL.lua_pushstdcallcfunction(L, AddEvent);
            LuaDLL.lua_setfield(L, -2, "AddEvent");
            LuaDLL.lua_pushstdcallcfunction(L, ClearCurves);
            LuaDLL.lua_setfield(L, -2, "ClearCurves");
            LuaDLL.lua_pushstdcallcfunction(L, EnsureQuaternionContinuity);
            LuaDLL.lua_setfield(L, -2, "EnsureQuaternionContinuity");
            LuaDLL.lua_pushstdcallcfunction(L, SetCurve);
            LuaDLL.lua_setfield(L, -2, "SetCurve");
            LuaDLL.lua_pushstdcallcfunction(L, AnimationClip);
            LuaDLL.lua_setfield(L, -2, "AnimationClip");

            LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // Adds "unbind", handled by LuaStatic.removeGameObjectFrameCache, alongside the
            // type-specific callbacks.
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind"); 
            // Duplicates the method table so lua_setglobal can consume one copy while the other
            // stays on the stack for the next step.
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L,  "mtAnimationClip");

            // Builds mtpAnimationClip, a table whose __index is the method table, so any table
            // given it as metatable looks up missing keys there.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L,  "mtpAnimationClip");


			// Pops the method table, leaving the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs Register to have run first; the chaining below takes effect only once the
        /// mtpMotion global also exists.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationClip");
            LuaDLL.lua_getglobal(L, "mtpMotion");
            // Makes mtpMotion the metatable of the method table, so a name missing from
            // mtAnimationClip is looked up through mtpMotion's __index.
            LuaDLL.lua_setmetatable(L, -2);

            // Stack is now method table, then a new class table that gets a name field and a __gc
            // handler.
            LuaDLL.lua_newtable(L);            
            LuaDLL.lua_pushstring(L, "AnimationClip");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // After the three lua_pushvalue(L, -4) copies, createcstable is called with the method
            // table, the class table and the new empty table; none of its results are kept.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops the empty table and sets it as the class table's metatable, then publishes the
            // class table as the global AnimationClip.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "AnimationClip");


            // Pops the method table pushed at the start, so the stack ends balanced.
            LuaDLL.lua_pop(L, 1);
        }
	}
}
