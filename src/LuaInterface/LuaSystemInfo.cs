/*
 * Publishes read-only UnityEngine.SystemInfo device, processor and graphics values to Lua; no
 * setters are registered. String properties are pushed with lua_pushstring and counts and sizes
 * with lua_pushinteger, and each getter returns one result and ignores its arguments. Register
 * builds the function table mtSystemInfo and mtpSystemInfo, whose __index is mtSystemInfo.
 * SetMtLink must follow it because it looks up mtSystemInfo to build the global SystemInfo.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaSystemInfo
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_deviceModel(IntPtr L)
		{
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.deviceModel);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_deviceName(IntPtr L)
		{
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.deviceName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_deviceUniqueIdentifier(IntPtr L)
		{
			// The value is read from Unity on every call; nothing is cached on the C# side.
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.deviceUniqueIdentifier);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_operatingSystem(IntPtr L)
		{
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.operatingSystem);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_processorType(IntPtr L)
		{
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.processorType);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_processorCount(IntPtr L)
		{
			// processorCount is an int, so it reaches Lua as an integer, not a float.
			LuaDLL.lua_pushinteger(L, UnityEngine.SystemInfo.processorCount);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_systemMemorySize(IntPtr L)
		{
			// Sizes come through as the integers Unity reports, with no unit conversion here.
			LuaDLL.lua_pushinteger(L, UnityEngine.SystemInfo.systemMemorySize);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_graphicsDeviceName(IntPtr L)
		{
			LuaDLL.lua_pushstring(L, UnityEngine.SystemInfo.graphicsDeviceName);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_graphicsMemorySize(IntPtr L)
		{
			LuaDLL.lua_pushinteger(L, UnityEngine.SystemInfo.graphicsMemorySize);
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Stack is now [table]; each pushstdcallcfunction/setfield pair adds one entry and
			// leaves only the table.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_deviceModel);
			LuaDLL.lua_setfield(L, -2, "get_deviceModel");
			LuaDLL.lua_pushstdcallcfunction(L, get_deviceName);
			LuaDLL.lua_setfield(L, -2, "get_deviceName");
			LuaDLL.lua_pushstdcallcfunction(L, get_deviceUniqueIdentifier);
			LuaDLL.lua_setfield(L, -2, "get_deviceUniqueIdentifier");
			LuaDLL.lua_pushstdcallcfunction(L, get_operatingSystem);
			LuaDLL.lua_setfield(L, -2, "get_operatingSystem");
			LuaDLL.lua_pushstdcallcfunction(L, get_processorType);
			LuaDLL.lua_setfield(L, -2, "get_processorType");
			LuaDLL.lua_pushstdcallcfunction(L, get_processorCount);
			LuaDLL.lua_setfield(L, -2, "get_processorCount");
			LuaDLL.lua_pushstdcallcfunction(L, get_systemMemorySize);
			LuaDLL.lua_setfield(L, -2, "get_systemMemorySize");
			LuaDLL.lua_pushstdcallcfunction(L, get_graphicsDeviceName);
			LuaDLL.lua_setfield(L, -2, "get_graphicsDeviceName");
			LuaDLL.lua_pushstdcallcfunction(L, get_graphicsMemorySize);
			LuaDLL.lua_setfield(L, -2, "get_graphicsMemorySize");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The duplicate is consumed by setglobal, leaving the original for the __index entry
			// of the proxy table built next; the final pop removes it.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtSystemInfo");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpSystemInfo");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtSystemInfo");
			// SetMtLink leaves the stack as it found it: mtSystemInfo is popped at the end after
			// the global is set.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "SystemInfo");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "SystemInfo");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
