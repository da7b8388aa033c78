/*
 * Gives Lua access to a UITable layout component: its settings, a Reposition call, and a read-only
 * view of its children as a Lua array. The callbacks share one contract: slot 1 must resolve
 * through Funcs.GetObj to a UITable, or a Lua error with a traceback is raised. Getters push one
 * value, while setters and Reposition push nothing. Register builds the method table and publishes
 * it as mtUITable and, through an __index wrapper, as mtpUITable. SetMtLink then chains missing
 * names to mtpUILayout and creates the UITable global, so it needs both of those Registers to have
 * run first.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Security.AccessControl;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace LuaInterface
{
public class LuaUITable
{
	/// <summary>
	/// This is the same registry object as LuaStatic.objs, captured when the type is initialized,
	/// and get_isnil reads it by userdata address.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// Only a setter is exposed for repositionNow. The flag follows Lua truthiness, so nil and
	/// false clear it and every other value, including 0, sets it.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_repositionNow
	public static int set_repositionNow (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		retv0.repositionNow=(bool)LuaDLL.lua_toboolean(L,2);
		return 0;
	}


	/// <summary>
	/// Builds a new Lua table each call, so changing the returned table does not alter the
	/// component's children.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_children
	public static int get_children (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		int index=0;
		// The result table stays one slot below each element as the element is pushed, which is
		// why settable later addresses it at -3. With no children, Lua receives an empty table.
		LuaDLL.lua_newtable(L);
		foreach(Transform v in retv0.children)
		{
			// A null entry is still pushed through the null wrapper, so the array keeps the same
			// length and order as the source collection.
			if(v==null)
				LuaStatic.addGameObject2Lua(L, null,string.Empty );
			else 
				LuaStatic.addGameObject2Lua(L, v,"Transform" );
			// The key is pushed after the value, and lua_insert moves it beneath. The stack
			// becomes table, key, value, which is the layout settable needs. For three children
			// the table gets keys 1, 2 and 3, and each settable pops its pair.
			index++;
			LuaDLL.lua_pushnumber(L, index);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_columns
	public static int get_columns (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The columns count is returned as a plain Lua integer.
		LuaDLL.lua_pushinteger(L, retv0.columns);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_columns
	public static int set_columns (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The Lua integer is narrowed to int without a range check before it reaches the
		// component.
		retv0.columns=(int)LuaDLL.lua_tointeger(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_direction
	public static int get_direction (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushinteger(L, (int)retv0.direction);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_direction
	public static int set_direction (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The enum is cast straight from the integer, so any integer is stored, including one that
		// matches no UITable.Direction member.
		retv0.direction=(UITable.Direction)LuaDLL.lua_tointeger(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_sorting
	public static int get_sorting (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Sorting travels as its integer value, as direction does.
		LuaDLL.lua_pushinteger(L, (int)retv0.sorting);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_sorting
	public static int set_sorting (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		retv0.sorting=(UITable.Sorting)LuaDLL.lua_tointeger(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_hideInactive
	public static int get_hideInactive (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, retv0.hideInactive);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_hideInactive
	public static int set_hideInactive (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Same truthiness rule as set_repositionNow: only nil and false give false.
		retv0.hideInactive=(bool)LuaDLL.lua_toboolean(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_keepWithinPanel
	public static int get_keepWithinPanel (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, retv0.keepWithinPanel);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_keepWithinPanel
	public static int set_keepWithinPanel (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		retv0.keepWithinPanel=(bool)LuaDLL.lua_toboolean(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_padding
	public static int get_padding (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaStatic.WriteVector2ToLua(L,retv0.padding);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_padding
	public static int set_padding (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector2 v2;
		// The Vector2 comes from LuaStatic.ReadVector2FromLua and is assigned in one step.
		v2 = new Vector2();v2=(Vector2)LuaStatic.ReadVector2FromLua(L,2);
		retv0.padding=v2;
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_center
	public static int get_center (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, retv0.center);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_center
	public static int set_center (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		retv0.center=(bool)LuaDLL.lua_toboolean(L,2);
		return 0;
	}


	/// <summary>
	/// Runs the component's own Reposition synchronously, from inside the Lua call, and returns no
	/// values.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//Reposition
	public static int Reposition (IntPtr L)
	{
		UITable retv0 = Funcs.GetObj(L,1) as UITable;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		retv0.Reposition();
		return 0;
	}


	/// <summary>
	/// Reports nil instead of raising an error. It gives true when the address is not registered,
	/// and otherwise the stored entry's null comparison. The entry must be a UITable or null, or
	/// the cast throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_isnil
	public static int get_isnil (IntPtr L)
	{
		IntPtr udata0 = LuaDLL.lua_touserdata(L,1);
		UITable luaobj0=null;
		object ret;
		if(objs.TryGetValue(udata0.ToInt64(),out ret))
		{
			luaobj0=(UITable)ret;
			LuaDLL.lua_pushboolean(L,luaobj0 == null);
		}
		else
		{
			LuaDLL.lua_pushboolean(L,true);
		}
		return 1;
	}


	public static void Register(IntPtr L)
	{
		// Each setfield at -2 stores the function just pushed into this table under the name Lua
		// will use.
		LuaDLL.lua_newtable(L);

		LuaDLL.lua_pushstdcallcfunction(L, set_repositionNow);
		LuaDLL.lua_setfield(L, -2, "set_repositionNow");

		LuaDLL.lua_pushstdcallcfunction(L, get_children);
		LuaDLL.lua_setfield(L, -2, "get_children");

		LuaDLL.lua_pushstdcallcfunction(L, get_columns);
		LuaDLL.lua_setfield(L, -2, "get_columns");

		LuaDLL.lua_pushstdcallcfunction(L, set_columns);
		LuaDLL.lua_setfield(L, -2, "set_columns");

		LuaDLL.lua_pushstdcallcfunction(L, get_direction);
		LuaDLL.lua_setfield(L, -2, "get_direction");

		LuaDLL.lua_pushstdcallcfunction(L, set_direction);
		LuaDLL.lua_setfield(L, -2, "set_direction");

		LuaDLL.lua_pushstdcallcfunction(L, get_sorting);
		LuaDLL.lua_setfield(L, -2, "get_sorting");

		LuaDLL.lua_pushstdcallcfunction(L, set_sorting);
		LuaDLL.lua_setfield(L, -2, "set_sorting");

		LuaDLL.lua_pushstdcallcfunction(L, get_hideInactive);
		LuaDLL.lua_setfield(L, -2, "get_hideInactive");

		LuaDLL.lua_pushstdcallcfunction(L, set_hideInactive);
		LuaDLL.lua_setfield(L, -2, "set_hideInactive");

		LuaDLL.lua_pushstdcallcfunction(L, get_keepWithinPanel);
		LuaDLL.lua_setfield(L, -2, "get_keepWithinPanel");

		LuaDLL.lua_pushstdcallcfunction(L, set_keepWithinPanel);
		LuaDLL.lua_setfield(L, -2, "set_keepWithinPanel");

		LuaDLL.lua_pushstdcallcfunction(L, get_padding);
		LuaDLL.lua_setfield(L, -2, "get_padding");

		LuaDLL.lua_pushstdcallcfunction(L, set_padding);
		LuaDLL.lua_setfield(L, -2, "set_padding");

		LuaDLL.lua_pushstdcallcfunction(L, get_center);
		LuaDLL.lua_setfield(L, -2, "get_center");

		LuaDLL.lua_pushstdcallcfunction(L, set_center);
		LuaDLL.lua_setfield(L, -2, "set_center");

		LuaDLL.lua_pushstdcallcfunction(L, Reposition);
		LuaDLL.lua_setfield(L, -2, "Reposition");

		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");

		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");	
	
		// The copy is consumed by setglobal, and the original stays on the stack to become the
		// __index target.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtUITable");

		// The wrapper table's __index points at the method table, so mtpUITable can serve as a
		// metatable for other tables. The pop restores the stack.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtp" + "UITable");
		LuaDLL.lua_pop(L, 1);
	}

	public static void SetMtLink(IntPtr L)
	{
		// Chaining to mtpUILayout means any name missing from the UITable methods is resolved
		// through the UILayout methods.
		LuaDLL.lua_getglobal(L, "mtUITable");
		LuaDLL.lua_getglobal(L, "mtp" + "UILayout");
		LuaDLL.lua_setmetatable(L, -2);

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "UITable");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		// Stack order is mtUITable, the named table, an empty table, then createcstable. Each
		// pushvalue of -4 copies the next of the three tables in that order.
		LuaDLL.lua_getglobal(L, "createcstable");

		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);

		// pcall keeps no results. After it, the empty table becomes the named table's metatable,
		// the named table becomes the UITable global, and the last pop removes mtUITable.
		LuaDLL.lua_pcall(L, 3, 0, 0);
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "UITable");
		LuaDLL.lua_pop(L, 1);
	}
}
}
