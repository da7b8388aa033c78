/*
 * Exposes an FxOne's Stable, id, priority and lodLevel fields and its Play, Play2, Stop, IsPlaying
 * and SwitchThreshold calls to Lua as C functions that take the object as argument 1. Register
 * gathers these functions into a method table. It publishes that table as global mtFxOne and wraps
 * it in mtpFxOne, whose __index points back at it. SetMtLink reads mtFxOne, so it must run after
 * Register; it chains mtFxOne to mtpMonoBehaviour and builds the global FxOne table through the
 * Lua function createcstable. get_isnil reads the objs map shared with LuaStatic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	public class LuaFxOne
	{
		public LuaFxOne ()
		{
		}
	/// <summary>
	/// Same dictionary instance as LuaStatic.objs, keyed by the address of a Lua userdata, so
	/// lookups here see entries added through LuaStatic.
	/// </summary>
	public readonly static Dictionary<Int64, System.Object> objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_Stable( System.IntPtr L)
	{
		// Argument 1 must resolve to an FxOne; a value of another type fails the as cast just like
		// a missing object, and both end in a Lua error with a traceback.
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Getters push exactly one value and report 1 result; setters push nothing and report 0.
		LuaDLL.lua_pushboolean(L, obj.Stable);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_Stable( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Lua truthiness applies: any argument 2 except nil or false, including 0, sets Stable to
		// true, and an omitted argument sets it to false.
		obj.Stable = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_id( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, obj.id);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_id( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_tointeger yields 0 when argument 2 is absent or not convertible to a number, so
		// set_id(obj) with no value resets id to 0.
		obj.id = (int)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_priority( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, obj.priority);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_priority( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.priority = (int)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_lodLevel( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, obj.lodLevel);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_lodLevel( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// As with set_id, an omitted value stores 0 rather than leaving lodLevel unchanged.
		obj.lodLevel = (int)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Play( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		float _delayTime = 0;
		// A missing or non-numeric delay reads as 0, so Play(obj) behaves like Play(obj, 0).
		_delayTime = (float)LuaDLL.lua_tonumber(L, 2);
		obj.Play(_delayTime);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Play2( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		float _delayTime = 0;
		_delayTime = (float)LuaDLL.lua_tonumber(L, 2);
		bool _reFind = false;
		// reFind is false when argument 3 is omitted, because nil converts to false.
		_reFind = LuaDLL.lua_toboolean(L, 3);
		obj.Play2(_delayTime, _reFind);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Stop( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		obj.Stop();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int IsPlaying( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		bool _ret = obj.IsPlaying();
		LuaDLL.lua_pushboolean(L, _ret);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SwitchThreshold( System.IntPtr L)
	{
		FxOne obj = Funcs.GetObj(L, 1) as FxOne;
		if (obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int _threshold = 0;
		// The threshold converts like the integer setters do, so an omitted threshold means 0.
		_threshold = (int)LuaDLL.lua_tointeger(L, 2);
		obj.SwitchThreshold(_threshold);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil( System.IntPtr L)
	{
		// Unlike the other functions, get_isnil neither goes through Funcs.GetObj nor raises an
		// error; it tests the raw userdata address against objs.
		System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
		FxOne gameObj = null;
			System.Object o = null;
			// It pushes true for an address absent from objs and for an entry that holds null;
			// only a present, non-null entry pushes false.
			if (objs.TryGetValue(p.ToInt64(), out o))
			{
				gameObj = (FxOne)o;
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
			// The stack ends balanced. The method table is pushed and filled, then copied into
			// global mtFxOne. It is used as __index of the new mtpFxOne table and finally popped.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_Stable);
			LuaDLL.lua_setfield(L, -2, "get_Stable");
			LuaDLL.lua_pushstdcallcfunction(L, set_Stable);
			LuaDLL.lua_setfield(L, -2, "set_Stable");
			LuaDLL.lua_pushstdcallcfunction(L, get_id);
			LuaDLL.lua_setfield(L, -2, "get_id");
			LuaDLL.lua_pushstdcallcfunction(L, set_id);
			LuaDLL.lua_setfield(L, -2, "set_id");
			LuaDLL.lua_pushstdcallcfunction(L, get_priority);
			LuaDLL.lua_setfield(L, -2, "get_priority");
			LuaDLL.lua_pushstdcallcfunction(L, set_priority);
			LuaDLL.lua_setfield(L, -2, "set_priority");
			LuaDLL.lua_pushstdcallcfunction(L, get_lodLevel);
			LuaDLL.lua_setfield(L, -2, "get_lodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, set_lodLevel);
			LuaDLL.lua_setfield(L, -2, "set_lodLevel");
			LuaDLL.lua_pushstdcallcfunction(L, Play);
			LuaDLL.lua_setfield(L, -2, "Play");
			LuaDLL.lua_pushstdcallcfunction(L, Play2);
			LuaDLL.lua_setfield(L, -2, "Play2");
			LuaDLL.lua_pushstdcallcfunction(L, Stop);
			LuaDLL.lua_setfield(L, -2, "Stop");
			LuaDLL.lua_pushstdcallcfunction(L, IsPlaying);
			LuaDLL.lua_setfield(L, -2, "IsPlaying");
			LuaDLL.lua_pushstdcallcfunction(L, SwitchThreshold);
			LuaDLL.lua_setfield(L, -2, "SwitchThreshold");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is LuaStatic's shared frame-cache removal, not an FxOne method.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is needed because lua_setglobal pops its value, and the table is still used
			// below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtFxOne");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpFxOne");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			// mtpMonoBehaviour must already be defined; if it is nil, lua_setmetatable receives
			// nil and mtFxOne gets no fallback.
			LuaDLL.lua_getglobal(L, "mtFxOne");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Names missing from mtFxOne then fall through to whatever mtpMonoBehaviour's __index
			// provides.
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "FxOne");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack trace: the stack holds [mtFxOne, nameTable, C]. Once createcstable f is
			// pushed, each pushvalue(-4) copies mtFxOne, nameTable and C in turn, so f(mtFxOne,
			// nameTable, C) runs with no results and leaves [mtFxOne, nameTable, C].
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// C becomes the metatable of nameTable, which is then published as global FxOne; the
			// final pop removes mtFxOne.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "FxOne");

			LuaDLL.lua_pop(L, 1);
		}
	}
}
