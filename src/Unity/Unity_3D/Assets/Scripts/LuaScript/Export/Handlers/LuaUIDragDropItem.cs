/*
 * Binds UIDragDropItem to Lua with get/set pairs for restriction, cloneOnDrag and
 * pressAndHoldDelay, plus get_isnil and unbind. Every accessor takes its receiver from slot 1 and
 * raises a "nullobj call" Lua error when it is not a UIDragDropItem. Setters read slot 2 and
 * return no results. The three values cross as a Lua integer, a boolean and a number respectively.
 * Register publishes mtUIDragDropItem and mtpUIDragDropItem, and SetMtLink must run afterwards to
 * chain the table to mtpMonoBehaviour and publish the global UIDragDropItem.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object=UnityEngine.Object;
namespace LuaInterface
{
public class LuaUIDragDropItem
{
	public static readonly Dictionary<long,object> objs=LuaStatic.objs;

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_restriction(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The enum is pushed as its underlying integer value, the same form set_restriction reads
		// back.
		LuaDLL.lua_pushinteger(L,(int)a.restriction);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_restriction(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_tointeger gives 0 for a non-numeric slot 2. A C# enum cast accepts any integer, so a
		// value such as 7 is stored even if Restriction defines no member for it.
		a.restriction = (UIDragDropItem.Restriction)LuaDLL.lua_tointeger(L,2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_cloneOnDrag(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L,a.cloneOnDrag);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_cloneOnDrag(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Lua truthiness applies: only nil and false store false, so passing 0 stores true.
		a.cloneOnDrag = LuaDLL.lua_toboolean(L,2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_pressAndHoldDelay(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushnumber(L,a.pressAndHoldDelay);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_pressAndHoldDelay(IntPtr L)
	{
		UIDragDropItem a=Funcs.GetObj(L,1) as UIDragDropItem;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// A non-numeric slot 2 stores 0; the Lua number is narrowed to float, so 0.25 becomes
		// 0.25f.
		a.pressAndHoldDelay = (float)LuaDLL.lua_tonumber(L,2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr obj_ptr=LuaDLL.lua_touserdata(L,1);
		UIDragDropItem obj=null;
		object _tObj=null;
		// An unknown userdata address, including 0 for a non-userdata value, reports true; a found
		// entry is null-checked through its UIDragDropItem type.
		if(objs.TryGetValue(obj_ptr.ToInt64(),out _tObj))
		{
			obj=(UIDragDropItem)_tObj;
			LuaDLL.lua_pushboolean(L,obj==null);
		}else
		{
			LuaDLL.lua_pushboolean(L,true);
		}
		return 1;
	}

	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L,get_restriction);
		LuaDLL.lua_setfield(L,-2, "get_restriction");
		LuaDLL.lua_pushstdcallcfunction(L,set_restriction);
		LuaDLL.lua_setfield(L,-2, "set_restriction");
		LuaDLL.lua_pushstdcallcfunction(L,get_cloneOnDrag);
		LuaDLL.lua_setfield(L,-2, "get_cloneOnDrag");
		LuaDLL.lua_pushstdcallcfunction(L,set_cloneOnDrag);
		LuaDLL.lua_setfield(L,-2, "set_cloneOnDrag");
		LuaDLL.lua_pushstdcallcfunction(L,get_pressAndHoldDelay);
		LuaDLL.lua_setfield(L,-2, "get_pressAndHoldDelay");
		LuaDLL.lua_pushstdcallcfunction(L,set_pressAndHoldDelay);
		LuaDLL.lua_setfield(L,-2, "set_pressAndHoldDelay");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L,-2,"unbind");
        LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L,"mtUIDragDropItem");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2, "__index");
		LuaDLL.lua_setglobal(L,"mtpUIDragDropItem");
		LuaDLL.lua_pop(L,1);
	}

	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtUIDragDropItem");
		LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"UIDragDropItem");
		LuaDLL.lua_setfield(L,-2,"name");

		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L,-2,"__gc");
		LuaDLL.lua_newtable(L);//create a table as csnew
		LuaDLL.lua_getglobal(L,"createcstable");
		// Passes the method table, the name/__gc table and the new table to createcstable, in that
		// order. The new table then becomes the metatable of the table stored as the global
		// UIDragDropItem.
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pcall(L,3,0,0);
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"UIDragDropItem");
		LuaDLL.lua_pop(L,1);
	}
}
}
