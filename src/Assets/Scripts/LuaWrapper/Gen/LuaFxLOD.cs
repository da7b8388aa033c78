/*
 * Exposes FxLOD to Lua through a nil check and a TurnEnable callback. Register publishes the
 * method table as mtFxLOD with an __index proxy named mtpFxLOD. SetMtLink needs mtFxLOD and
 * mtpMonoBehaviour to be defined already; it chains the two and creates the global FxLOD table.
 */
using LuaInterface;

using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace LuaInterface
{
	public class LuaFxLOD
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr self = LuaDLL.lua_touserdata(L, 1);
			FxLOD selfObj = null;
			object po = null;
			// A missing entry reports true; a found entry reports whether the stored object
			// compares equal to null.
			if (objs.TryGetValue(self.ToInt64(), out po))
			{ selfObj = (FxLOD)po; LuaDLL.lua_pushboolean(L, selfObj == null); }
			else { LuaDLL.lua_pushboolean(L, true); }
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, TurnEnable);
			LuaDLL.lua_setfield(L, -2, "TurnEnable");
			// The stack is handled as in FxCacheMan's Register: M is published as mtFxLOD, a proxy
			// whose __index is M is published as mtpFxLOD, and the net effect is zero.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtFxLOD");
			LuaDLL.lua_newtable(L);

			// set mtFxLOD.__index == mtFxLOD
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");

			LuaDLL.lua_setglobal(L, "mtpFxLOD");
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtFxLOD");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstring(L, "FxLOD");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);

			// mtCS == mtFxLOD
			LuaDLL.lua_pushvalue(L, -4);

			// mtme = cstable.metatable
			LuaDLL.lua_pushvalue(L, -4);

			LuaDLL.lua_pcall(L, 3, 0, 0);

			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "FxLOD");
			LuaDLL.lua_pop(L, 1);
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int TurnEnable(IntPtr L)
		{
			int count = LuaDLL.lua_gettop(L);
			IntPtr p = LuaDLL.lua_touserdata(L, 1);
			FxLOD self = null;
			object po = null;
			// Unlike get_isnil, a receiver missing from objs raises a Lua error with a traceback
			// instead of being reported.
			if (objs.TryGetValue(p.ToInt64(), out po))
			{ self = (FxLOD)po; }
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
			bool isEnable = LuaDLL.lua_toboolean(L, 2);
			// globalIndex is optional: fx:TurnEnable(true) leaves two stack values, so -1 is
			// passed, while fx:TurnEnable(false, 2) passes 2.
			int globalIndex = -1;
			if (count >= 3)
			{
				globalIndex = (int)LuaDLL.lua_tointeger(L, 3);
			}
			self.TurnEnable(isEnable, (int)globalIndex);
			return 0;
		}
	}
}
