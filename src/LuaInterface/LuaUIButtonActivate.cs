/*
 * Binds the target and state fields of a UIButtonActivate to Lua callbacks that take the wrapped
 * object from stack slot 1 through Funcs.GetObj. Getters push one value and return 1, while
 * setters read slot 2 and return 0. Register stores the callback table as global
 * mtUIButtonActivate and adds a table mtpUIButtonActivate whose __index is that table. SetMtLink
 * reads mtUIButtonActivate and mtpMonoBehaviour, so it needs Register and the MonoBehaviour
 * binding to have run first.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUIButtonActivate
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_target(IntPtr L)
		{
			UIButtonActivate obj = Funcs.GetObj(L, 1) as UIButtonActivate;
			if (obj == null)
			{
				// A self that is missing or is not a UIButtonActivate becomes a Lua error after a
				// traceback is logged, and every accessor here does the same.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L, obj.target, "GameObject");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_target(IntPtr L)
		{
			UIButtonActivate obj = Funcs.GetObj(L, 1) as UIButtonActivate;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Nil clears target, and any other value goes through an explicit cast, so an object
			// that is not a GameObject throws InvalidCastException.
			obj.target = LuaDLL.lua_isnil(L, 2) ? null : (UnityEngine.GameObject)Funcs.GetObj(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_state(IntPtr L)
		{
			UIButtonActivate obj = Funcs.GetObj(L, 1) as UIButtonActivate;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.state);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_state(IntPtr L)
		{
			UIButtonActivate obj = Funcs.GetObj(L, 1) as UIButtonActivate;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua truthiness applies: only nil and false give false, so the number 0 sets state to
			// true.
			obj.state = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			object o = null;
			// An address missing from objs reports true, and a registered one reports whether its
			// cast value compares equal to null.
			if (objs.TryGetValue(ptr.ToInt64(), out o))
			{
				LuaDLL.lua_pushboolean(L, (UIButtonActivate)o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, get_state);
			LuaDLL.lua_setfield(L, -2, "get_state");
			LuaDLL.lua_pushstdcallcfunction(L, set_state);
			LuaDLL.lua_setfield(L, -2, "set_state");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The stack ends balanced: a copy of the table goes to the global, a new proxy takes
			// it as __index, and the last pop removes the original.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonActivate");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButtonActivate");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButtonActivate");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			// This table gets name and __gc, is published as global UIButtonActivate, and gets as
			// its metatable the newer table that createcstable fills.
			LuaDLL.lua_pushstring(L, "UIButtonActivate");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// With createcstable on top, each -4 reaches the next of the three tables, so the call
			// is createcstable(mtUIButtonActivate, name table, newest table).
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButtonActivate");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
