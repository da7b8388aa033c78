/*
 * Exposes Enum.Parse to Lua and builds the globals mtEnum (the functions), mtpEnum (a table whose
 * __index is mtEnum) and Enum. Register fills the tables and then runs SetMtLink itself, which
 * needs mtEnum to exist already.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaEnum
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Parse(IntPtr L)
		{
			Type type = FindType(LuaDLL.lua_tostring(L, 1));
			string value = LuaDLL.lua_tostring(L, 2);
			// A type name FindType cannot resolve, or an unknown member name, makes Enum.Parse
			// throw; otherwise Lua gets the member's underlying value as an integer.
			LuaDLL.lua_pushinteger(L, Convert.ToInt32(Enum.Parse(type, value)));
			return 1;
		}

		private static Type FindType(string name)
		{
			// Type.GetType with an unqualified name only searches the calling assembly and
			// mscorlib, so every loaded assembly is scanned next and the first match wins.
			Type type = Type.GetType(name);
			if (type != null) return type;
			foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				type = asm.GetType(name);
				if (type != null) return type;
			}
			return null;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, Parse);
			LuaDLL.lua_setfield(L, -2, "Parse");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtEnum");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpEnum");
			LuaDLL.lua_pop(L, 1);
			SetMtLink(L);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtEnum");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "Enum");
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
			LuaDLL.lua_setglobal(L, "Enum");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
