/*
 * Binds GUIMsgHandler's UnTouch, SetMsgTable and Touch to Lua, along with get_isnil and the shared
 * unbind, using the same Register-then-SetMtLink sequence as LuaFxOne. UnTouch resolves its object
 * through Funcs.GetObj. SetMsgTable and Touch instead look userdata addresses up directly in objs
 * and turn any exception into a Lua error carrying its text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	public class LuaGUIMsgHandler
	{
		public LuaGUIMsgHandler ()
		{
		}
	public readonly static Dictionary<Int64, System.Object> objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int UnTouch( System.IntPtr L)
	{
		GUIMsgHandler obj = Funcs.GetObj(L, 1) as GUIMsgHandler;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		GameObject _go = null;
		// A nil second argument passes null to UnTouch; any other value is fetched and cast to
		// GameObject.
		if (!LuaDLL.lua_isnil(L, 2))
		{
			_go = (GameObject)Funcs.GetObj(L, 2);
		}
		else
		{
			_go = null;
		}
		obj.UnTouch(_go);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil( System.IntPtr L)
	{
		System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
		GUIMsgHandler gameObj = null;
			System.Object o = null;
			if (objs.TryGetValue(p.ToInt64(), out o))
			{
				gameObj = (GUIMsgHandler)o;
				LuaDLL.lua_pushboolean(L, (gameObj == null));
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
			LuaDLL.lua_pushstdcallcfunction(L, UnTouch);
			LuaDLL.lua_setfield(L, -2, "UnTouch");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// SetMsgTable and Touch are defined after SetMtLink below but are registered here like
			// the other functions.
			LuaDLL.lua_pushstdcallcfunction(L, SetMsgTable);
			LuaDLL.lua_setfield(L, -2, "SetMsgTable");
			LuaDLL.lua_pushstdcallcfunction(L, Touch);
			LuaDLL.lua_setfield(L, -2, "Touch");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtGUIMsgHandler");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpGUIMsgHandler");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtGUIMsgHandler");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "GUIMsgHandler");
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
			LuaDLL.lua_setglobal(L, "GUIMsgHandler");

			LuaDLL.lua_pop(L, 1);
		}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetMsgTable( System.IntPtr L)
	{
		string error;
		try
		{
			// Argument 1 must be a userdata whose address is a key in objs; anything else raises
			// an error with a bare traceback.
			System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
		GUIMsgHandler obj = null;
		{
			System.Object o = null;
			if (objs.TryGetValue(p.ToInt64(), out o))
			{
				obj = (GUIMsgHandler)o;
			}
			else
			{
				LuaStatic.traceback(L, "Lua traceback:");
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		if (!LuaDLL.lua_istable(L, 2))
		{
			LuaStatic.traceback(L, "SetMsgTable #2 must be a table");
			LuaDLL.lua_error(L);
			return 1;
		}
		if (!LuaDLL.lua_istable(L, 3))
		{
			LuaStatic.traceback(L, "SetMsgTable #3 must be a table");
			LuaDLL.lua_error(L);
			return 1;
		}
		// luaL_ref pops the value it stores, so each table is copied first and the arguments stay
		// in place; the handler receives two registry reference numbers, not the tables.
		LuaDLL.lua_pushvalue(L, 2);
		int _msgTable = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
		LuaDLL.lua_pushvalue(L, 3);
		int _msgFrame = LuaDLL.luaL_ref(L, LuaIndexes.LUA_REGISTRYINDEX);
		// Nothing here releases these references; they stay in the registry until luaL_unref is
		// called on them.
		obj.SetMsgTable(_msgTable, _msgFrame);
		return 0;
		}
		catch(Exception e)
		{
			// Only the exception text is kept, and the Lua error is raised after the catch block
			// has exited.
			error = e.ToString();
		}
		LuaStatic.traceback(L, error);
		LuaDLL.lua_error(L);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Touch( System.IntPtr L)
	{
		string error;
		try
		{
			System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
		GUIMsgHandler obj = null;
		{
			System.Object o = null;
			if (objs.TryGetValue(p.ToInt64(), out o))
			{
				obj = (GUIMsgHandler)o;
			}
			else
			{
				LuaStatic.traceback(L, "Touch #1 must be GUIMsgHandler obj");
				LuaDLL.lua_error(L);
				return 1;
			}
		}
			// Argument 2 must also be registered in objs; a plain Lua value or an unbound object
			// fails with the second message.
			System.IntPtr p_go = LuaDLL.lua_touserdata(L, 2);
		GameObject _go = null;
		{
			System.Object o = null;
			if (objs.TryGetValue(p_go.ToInt64(), out o))
			{
				_go = (GameObject)o;
			}
			else
			{
				LuaStatic.traceback(L, "Touch #2 must be GameObject");
				LuaDLL.lua_error(L);
				return 1;
			}
		}
		obj.Touch(_go);
		return 0;
		}
		catch(Exception e)
		{
			error = e.ToString();
		}
		LuaStatic.traceback(L, error);
		LuaDLL.lua_error(L);
		return 1;
	}
	}
}
