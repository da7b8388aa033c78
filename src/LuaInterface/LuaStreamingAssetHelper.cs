/*
 * Exposes StreamingAssetHelper.ReadFileText to Lua: the path comes from stack slot 1 and the
 * result is pushed back as a string. Register builds mtStreamingAssetHelper and
 * mtpStreamingAssetHelper, whose __index is the former. SetMtLink reads mtStreamingAssetHelper, so
 * it runs after Register, and it publishes the global StreamingAssetHelper.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaStreamingAssetHelper
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ReadFileText(IntPtr L)
		{
			// Slot 1 is taken as the path, so a colon-style call would pass the table instead of
			// the path.
			string path = LuaDLL.lua_tostring(L, 1);
			LuaDLL.lua_pushstring(L, StreamingAssetHelper.ReadFileText(path));
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, ReadFileText);
			LuaDLL.lua_setfield(L, -2, "ReadFileText");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtStreamingAssetHelper");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpStreamingAssetHelper");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtStreamingAssetHelper");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "StreamingAssetHelper");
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
			LuaDLL.lua_setglobal(L, "StreamingAssetHelper");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
