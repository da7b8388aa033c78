/*
 * Lets Lua scripts read and write the hostShellSpeed field of an ECComponentFireIndicator and
 * check whether a Lua handle still refers to a live object. Register publishes the wrappers as
 * mtECComponentFireIndicator with a proxy whose __index points at it. SetMtLink must follow
 * Register, since it reads that global, and links it under mtpMonoBehaviour before publishing the
 * global ECComponentFireIndicator.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaECComponentFireIndicator
	{
		public LuaECComponentFireIndicator()
		{
		}

		/// <summary>
		/// This shares the single LuaStatic.objs registry rather than holding its own entries.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// When argument 1 is not an ECComponentFireIndicator, the accessor raises a "nullobj call"
		/// Lua error instead of pushing a value.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hostShellSpeed(IntPtr L)
		{
			ECComponentFireIndicator ECComponentFireIndicator = Funcs.GetObj(L, 1) as ECComponentFireIndicator;
			if (ECComponentFireIndicator == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)ECComponentFireIndicator.hostShellSpeed);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hostShellSpeed(IntPtr L)
		{
			ECComponentFireIndicator ECComponentFireIndicator = Funcs.GetObj(L, 1) as ECComponentFireIndicator;
			if (ECComponentFireIndicator == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Lua number is narrowed to float, and a non-numeric argument stores 0.
			ECComponentFireIndicator.hostShellSpeed = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		/// <summary>
		/// This pushes true when the userdata address of argument 1 is unregistered or maps to an
		/// entry equal to null. It never raises an error.
		/// </summary>
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
			ECComponentFireIndicator obj = null;
			object obj2 = null;
			if (LuaECComponentFireIndicator.objs.TryGetValue(intPtr.ToInt64(), out obj2))
			{
				obj = (ECComponentFireIndicator)obj2;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		/// <summary>
		/// Alongside the two field wrappers, the table gets unbind
		/// (LuaStatic.removeGameObjectFrameCache). The stack returns to its entry height.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentFireIndicator.get_hostShellSpeed));
			LuaDLL.lua_setfield(L, -2, "get_hostShellSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentFireIndicator.set_hostShellSpeed));
			LuaDLL.lua_setfield(L, -2, "set_hostShellSpeed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaECComponentFireIndicator.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtECComponentFireIndicator");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpECComponentFireIndicator");
			LuaDLL.lua_pop(L, 1);
		}

		/// <summary>
		/// The class table passed to createcstable carries the name and a __gc handler
		/// (GameObjectGC), and an empty table becomes its metatable.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtECComponentFireIndicator");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "ECComponentFireIndicator");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "ECComponentFireIndicator");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
