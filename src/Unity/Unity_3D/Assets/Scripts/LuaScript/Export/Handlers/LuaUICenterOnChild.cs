/*
 * Lets Lua scripts read and change a UICenterOnChild component. Each callback takes its receiver
 * from Lua stack slot 1 through Funcs.GetObj, then pushes a property, stores slot 2 into one, or
 * calls Recenter or CenterOn. Register collects the callbacks into a table published as
 * mtUICenterOnChild and makes it the __index of mtpUICenterOnChild. SetMtLink must run after
 * Register, and after mtpMonoBehaviour exists, to chain that table and publish the global
 * UICenterOnChild.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object=UnityEngine.Object;
namespace LuaInterface
{
public class LuaUICenterOnChild
{
	/// <summary>
	/// Same dictionary as LuaStatic.objs, mapping userdata addresses (as long) to their objects.
	/// </summary>
	public static readonly Dictionary<long,object> objs=LuaStatic.objs;

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_centeredObject(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		// A receiver that is missing or is not a UICenterOnChild raises a Lua error with a
		// "nullobj call" traceback instead of being read.
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// A null target goes to addGameObject2Lua without a type name, and a non-null one goes
		// with "GameObject"; returning 1 hands Lua the top stack value as the result.
		if(a.centeredObject==null)
		{
			LuaStatic.addGameObject2Lua(L,null);
		}else
		{
			LuaStatic.addGameObject2Lua(L,a.centeredObject,typeof(GameObject).Name);
		}
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_springStrength(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushnumber(L,a.springStrength);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_springStrength(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// lua_tonumber gives 0 for a non-numeric slot 2, so passing nil stores 0, and 8.5 is
		// narrowed to 8.5f. Returning 0 means no results.
		a.springStrength = (float)LuaDLL.lua_tonumber(L,2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_nextPageThreshold(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushnumber(L,a.nextPageThreshold);
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_nextPageThreshold(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		a.nextPageThreshold = (float)LuaDLL.lua_tonumber(L,2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int Recenter(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		a.Recenter();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int CenterOn(IntPtr L)
	{
		UICenterOnChild a=Funcs.GetObj(L,1) as UICenterOnChild;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		Transform _1;
		// nil centers on null; anything else is resolved and explicitly cast, so an object of
		// another type throws InvalidCastException.
		if(!LuaDLL.lua_isnil(L,2))
		{
			_1=(Transform)Funcs.GetObj(L,2);
		}
		else
		{
			_1=null;
		}
		a.CenterOn(_1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr obj_ptr=LuaDLL.lua_touserdata(L,1);
		UICenterOnChild obj=null;
		object _tObj=null;
		// A non-userdata slot 1 yields a null pointer, which becomes key 0, and an unknown key
		// reports true. A found entry is compared to null through its UICenterOnChild type, so
		// that type's equality operator decides.
		if(objs.TryGetValue(obj_ptr.ToInt64(),out _tObj))
		{
			obj=(UICenterOnChild)_tObj;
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
		LuaDLL.lua_pushstdcallcfunction(L,get_centeredObject);
		LuaDLL.lua_setfield(L,-2, "get_centeredObject");
		LuaDLL.lua_pushstdcallcfunction(L,get_springStrength);
		LuaDLL.lua_setfield(L,-2, "get_springStrength");
		LuaDLL.lua_pushstdcallcfunction(L,set_springStrength);
		LuaDLL.lua_setfield(L,-2, "set_springStrength");
		LuaDLL.lua_pushstdcallcfunction(L,get_nextPageThreshold);
		LuaDLL.lua_setfield(L,-2, "get_nextPageThreshold");
		LuaDLL.lua_pushstdcallcfunction(L,set_nextPageThreshold);
		LuaDLL.lua_setfield(L,-2, "set_nextPageThreshold");
		LuaDLL.lua_pushstdcallcfunction(L,Recenter);
		LuaDLL.lua_setfield(L,-2, "Recenter");
		LuaDLL.lua_pushstdcallcfunction(L,CenterOn);
		LuaDLL.lua_setfield(L,-2, "CenterOn");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L,-2,"unbind");
		// One copy of the method table becomes mtUICenterOnChild and the other becomes the __index
		// of mtpUICenterOnChild; the final pop restores the stack.
		LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L,"mtUICenterOnChild");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2, "__index");
		LuaDLL.lua_setglobal(L,"mtpUICenterOnChild");
		LuaDLL.lua_pop(L,1);
	}

	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtUICenterOnChild");
		LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"UICenterOnChild");
		LuaDLL.lua_setfield(L,-2,"name");

		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L,-2,"__gc");
		LuaDLL.lua_newtable(L);//create a table as csnew
		LuaDLL.lua_getglobal(L,"createcstable");
		// The stack holds the method table, the name/__gc table, the new table and createcstable.
		// Each pushvalue(-4) copies the next of the three tables, so createcstable receives them
		// in that order and returns nothing.
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pcall(L,3,0,0);
		// The new table becomes the metatable of the name/__gc table, which is stored as the
		// global UICenterOnChild; the pop then drops the method table.
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"UICenterOnChild");
		LuaDLL.lua_pop(L,1);
	}
}
}
