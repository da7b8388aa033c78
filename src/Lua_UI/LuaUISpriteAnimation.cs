/*
 * Binds a UISpriteAnimation component to Lua with the same pattern as the sprite wrapper. Each
 * callback resolves the receiver from slot 1 and raises a Lua error if it is not a
 * UISpriteAnimation; otherwise it pushes one value or applies slot 2. Register publishes the
 * method table as mtUISpriteAnimation with an __index proxy, mtpUISpriteAnimation. SetMtLink must
 * run after Register: it chains the methods to mtpMonoBehaviour and publishes the
 * UISpriteAnimation class table, passing the tables to the Lua global createcstable.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaUISpriteAnimation
	{
		/// <summary>
		/// Is the same dictionary instance as LuaStatic.objs, keyed by userdata address; within
		/// this class only get_isnil reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_frames(IntPtr L)
		{
			// An unresolved handle and an object of another type both become null through the
			// as-cast and take the error path.
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// frames is read-only from Lua, because Register maps no setter for it.
			LuaDLL.lua_pushinteger(L, uISpriteAnimation.frames);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_framesPerSecond(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, uISpriteAnimation.framesPerSecond);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_framesPerSecond(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 is read with lua_tointeger, with no type check before the assignment.
			uISpriteAnimation.framesPerSecond = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_namePrefix(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, uISpriteAnimation.namePrefix);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_namePrefix(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Stored straight from lua_tostring on slot 2.
			uISpriteAnimation.namePrefix = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_loop(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, uISpriteAnimation.loop);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_loop(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Follows Lua truthiness: only nil and false turn looping off, so 0 keeps it on.
			uISpriteAnimation.loop = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isPlaying(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// isPlaying has no setter in the table; it only reports state.
			LuaDLL.lua_pushboolean(L, uISpriteAnimation.isPlaying);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RebuildSpriteList(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Both method callbacks here return 0, so Lua receives no results.
			uISpriteAnimation.RebuildSpriteList();
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Reset(IntPtr L)
		{
			UISpriteAnimation uISpriteAnimation = Funcs.GetObj(L, 1) as UISpriteAnimation;
			if (uISpriteAnimation == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			uISpriteAnimation.Reset();
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Uses the raw userdata address in slot 1 as the key instead of Funcs.GetObj. A handle
			// missing from the map therefore reports true rather than raising the null-object
			// error.
			IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
			UISpriteAnimation uISpriteAnimation = null;
			object obj = null;
			if (LuaUISpriteAnimation.objs.TryGetValue(intPtr.ToInt64(), out obj))
			{
				uISpriteAnimation = (UISpriteAnimation)obj;
				LuaDLL.lua_pushboolean(L, uISpriteAnimation == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// Each setfield pops the pushed function, keeping the table at -2 for the next pair.
			// unbind maps to LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_frames));
			LuaDLL.lua_setfield(L, -2, "get_frames");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_framesPerSecond));
			LuaDLL.lua_setfield(L, -2, "get_framesPerSecond");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.set_framesPerSecond));
			LuaDLL.lua_setfield(L, -2, "set_framesPerSecond");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_namePrefix));
			LuaDLL.lua_setfield(L, -2, "get_namePrefix");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.set_namePrefix));
			LuaDLL.lua_setfield(L, -2, "set_namePrefix");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_loop));
			LuaDLL.lua_setfield(L, -2, "get_loop");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.set_loop));
			LuaDLL.lua_setfield(L, -2, "set_loop");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_isPlaying));
			LuaDLL.lua_setfield(L, -2, "get_isPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.RebuildSpriteList));
			LuaDLL.lua_setfield(L, -2, "RebuildSpriteList");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.Reset));
			LuaDLL.lua_setfield(L, -2, "Reset");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISpriteAnimation.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy becomes the global mtUISpriteAnimation. The proxy created next holds the
			// original as __index and is stored as mtpUISpriteAnimation before the method table is
			// popped.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUISpriteAnimation");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUISpriteAnimation");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUISpriteAnimation");
			// This chains to mtpMonoBehaviour instead of a sprite base, so missing names are
			// looked up through that proxy's __index.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UISpriteAnimation");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// The method, class and empty tables sit below createcstable, and the three pushvalue
			// -4 calls copy them in that order as arguments. After the pcall, the empty table
			// becomes the class table's metatable, and the class table is published as
			// UISpriteAnimation.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UISpriteAnimation");
			// Pops the method table so the stack ends as it started.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
