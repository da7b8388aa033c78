/*
 * Exposes the static members of UnityEngine.Time to Lua as C callbacks. Getters push the current
 * value; setters read a new value from stack slot 1. No receiver object is involved, so none of
 * these callbacks read an instance or run a null check. Register builds the callback table and the
 * globals mtTime and mtpTime. SetMtLink, run afterwards, reads mtTime and builds the global Time
 * table through createcstable without giving mtTime a parent metatable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LuaInterface;


namespace LuaInterface
{
    public class LuaTime
    {
		/// <summary>
		/// Same dictionary as LuaStatic.objs, exposed under this class in the same way as the other
		/// bindings.
		/// </summary>
		public static readonly Dictionary<System.Int64, System.Object> objs = LuaStatic.objs;

		/// <summary>
		/// Getters return 1 to hand Lua the single value just pushed. Float properties go through
		/// lua_pushnumber and widen to double.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_time(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.time);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_timeSinceLevelLoad(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.timeSinceLevelLoad);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_deltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.deltaTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_fixedTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.fixedTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_unscaledTime(System.IntPtr L)
        {
            // unscaledTime ignores timeScale, so it keeps advancing while scaled time is paused.
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.unscaledTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_unscaledDeltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.unscaledDeltaTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_fixedDeltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.fixedDeltaTime);
            return 1;
        }

		/// <summary>
		/// Setters take the value at slot 1 rather than 2 because there is no instance argument. A
		/// missing or non-numeric value reads as 0 and is assigned as such.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_fixedDeltaTime(System.IntPtr L)
        {
            System.Single v = (System.Single)LuaDLL.lua_tonumber(L,1);
            UnityEngine.Time.fixedDeltaTime = v;
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_maximumDeltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.maximumDeltaTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_maximumDeltaTime(System.IntPtr L)
        {
            // The Lua number is narrowed from double to Single before assignment.
            System.Single v = (System.Single)LuaDLL.lua_tonumber(L,1);
            UnityEngine.Time.maximumDeltaTime = v;
            return 0;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_smoothDeltaTime(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.smoothDeltaTime);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_timeScale(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.timeScale);
            return 1;
        }

		/// <summary>
		/// A value of 0 pauses scaled time: time and deltaTime stop advancing, while the unscaled
		/// getters keep moving.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_timeScale(System.IntPtr L)
        {
            System.Single v = (System.Single)LuaDLL.lua_tonumber(L,1);
            UnityEngine.Time.timeScale = v;
            return 0;
        }

		/// <summary>
		/// Integer properties use lua_pushinteger, so Lua receives whole numbers.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_frameCount(System.IntPtr L)
        {
            LuaDLL.lua_pushinteger(L,UnityEngine.Time.frameCount);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_renderedFrameCount(System.IntPtr L)
        {
            LuaDLL.lua_pushinteger(L,UnityEngine.Time.renderedFrameCount);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_realtimeSinceStartup(System.IntPtr L)
        {
            LuaDLL.lua_pushnumber(L,UnityEngine.Time.realtimeSinceStartup);
            return 1;
        }

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_captureFramerate(System.IntPtr L)
        {
            LuaDLL.lua_pushinteger(L,UnityEngine.Time.captureFramerate);
            return 1;
        }

		/// <summary>
		/// The value is read as an integer; 0 returns Time to real-time stepping.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_captureFramerate(System.IntPtr L)
        {
            System.Int32 v = LuaDLL.lua_tointeger(L,1);
            UnityEngine.Time.captureFramerate = v;
            return 0;
        }

		public static void Register(System.IntPtr L)
		{
			// Registers every getter and setter under its accessor name, plus unbind mapped to
			// LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_time);
			LuaDLL.lua_setfield(L, -2, "get_time");
			LuaDLL.lua_pushstdcallcfunction(L, get_timeSinceLevelLoad);
			LuaDLL.lua_setfield(L, -2, "get_timeSinceLevelLoad");
			LuaDLL.lua_pushstdcallcfunction(L, get_deltaTime);
			LuaDLL.lua_setfield(L, -2, "get_deltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_fixedTime);
			LuaDLL.lua_setfield(L, -2, "get_fixedTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_unscaledTime);
			LuaDLL.lua_setfield(L, -2, "get_unscaledTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_unscaledDeltaTime);
			LuaDLL.lua_setfield(L, -2, "get_unscaledDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_fixedDeltaTime);
			LuaDLL.lua_setfield(L, -2, "get_fixedDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, set_fixedDeltaTime);
			LuaDLL.lua_setfield(L, -2, "set_fixedDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_maximumDeltaTime);
			LuaDLL.lua_setfield(L, -2, "get_maximumDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, set_maximumDeltaTime);
			LuaDLL.lua_setfield(L, -2, "set_maximumDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_smoothDeltaTime);
			LuaDLL.lua_setfield(L, -2, "get_smoothDeltaTime");
			LuaDLL.lua_pushstdcallcfunction(L, get_timeScale);
			LuaDLL.lua_setfield(L, -2, "get_timeScale");
			LuaDLL.lua_pushstdcallcfunction(L, set_timeScale);
			LuaDLL.lua_setfield(L, -2, "set_timeScale");
			LuaDLL.lua_pushstdcallcfunction(L, get_frameCount);
			LuaDLL.lua_setfield(L, -2, "get_frameCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_renderedFrameCount);
			LuaDLL.lua_setfield(L, -2, "get_renderedFrameCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_realtimeSinceStartup);
			LuaDLL.lua_setfield(L, -2, "get_realtimeSinceStartup");
			LuaDLL.lua_pushstdcallcfunction(L, get_captureFramerate);
			LuaDLL.lua_setfield(L, -2, "get_captureFramerate");
			LuaDLL.lua_pushstdcallcfunction(L, set_captureFramerate);
			LuaDLL.lua_setfield(L, -2, "set_captureFramerate");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

            // The duplicate becomes the global mtTime. The remaining copy serves as __index of the
            // new table published as mtpTime, then the final pop restores the stack to its entry
            // depth.
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtTime");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTime");

			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			// Unlike the Texture2D version, mtTime is left on the stack with no metatable
			// attached.
			LuaDLL.lua_getglobal(L, "mtTime");

			// This table, with the name field Time and a __gc handler, becomes the global Time.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Time");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack is [mtTime, class table, new table, createcstable]. Each pushvalue(-4)
			// supplies in turn mtTime, the class table and the new table as the three arguments,
			// and pcall consumes them along with the function.
			LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);

			// The table filled by createcstable becomes the class table's metatable; setglobal
			// pops the class table and the last pop removes mtTime.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "Time");
			LuaDLL.lua_pop(L, 1);
		}
    }
}
