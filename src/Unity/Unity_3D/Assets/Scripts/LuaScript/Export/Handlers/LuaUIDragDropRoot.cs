/*
 * Exposes the static UIDragDropRoot.root Transform to Lua, along with get_isnil and unbind. Unlike
 * the instance accessors, get_root and set_root take no receiver, so set_root reads the new value
 * from slot 1. Because root is static, a change is seen by every user of the field. Register
 * publishes mtUIDragDropRoot and mtpUIDragDropRoot; SetMtLink then chains to mtpMonoBehaviour and
 * publishes the global UIDragDropRoot.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object=UnityEngine.Object;
namespace LuaInterface
{
public class LuaUIDragDropRoot
{
	public static readonly Dictionary<long,object> objs=LuaStatic.objs;

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_root(IntPtr L)
	{
		// A null root reaches addGameObject2Lua without a type name; otherwise it is tagged
		// "Transform".
		if(UIDragDropRoot.root==null)
		{
			LuaStatic.addGameObject2Lua(L,null);
		}else
		{
			LuaStatic.addGameObject2Lua(L,UIDragDropRoot.root,typeof(Transform).Name);
		}
		return 1;
	}
	
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_root(IntPtr L)
	{
		// nil clears the root; other values are resolved and cast, throwing InvalidCastException
		// for a non-Transform.
		if(!LuaDLL.lua_isnil(L,1))
		{
			UIDragDropRoot.root = (Transform)Funcs.GetObj(L,1);
		}else
		{
			UIDragDropRoot.root = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr obj_ptr=LuaDLL.lua_touserdata(L,1);
		UIDragDropRoot obj=null;
		object _tObj=null;
		// Unknown addresses, including 0 for a non-userdata value, report true.
		if(objs.TryGetValue(obj_ptr.ToInt64(),out _tObj))
		{
			obj=(UIDragDropRoot)_tObj;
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
		LuaDLL.lua_pushstdcallcfunction(L,get_root);
		LuaDLL.lua_setfield(L,-2, "get_root");
		LuaDLL.lua_pushstdcallcfunction(L,set_root);
		LuaDLL.lua_setfield(L,-2, "set_root");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L,-2,"unbind");
        LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L,"mtUIDragDropRoot");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2, "__index");
		LuaDLL.lua_setglobal(L,"mtpUIDragDropRoot");
		LuaDLL.lua_pop(L,1);
	}

	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtUIDragDropRoot");
		LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"UIDragDropRoot");
		LuaDLL.lua_setfield(L,-2,"name");

		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L,-2,"__gc");
		LuaDLL.lua_newtable(L);//create a table as csnew
		LuaDLL.lua_getglobal(L,"createcstable");
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		// createcstable receives the method table, the name/__gc table and the new table, and
		// returns nothing. The new table then becomes the metatable of the global UIDragDropRoot.
		LuaDLL.lua_pcall(L,3,0,0);
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"UIDragDropRoot");
		LuaDLL.lua_pop(L,1);
	}
}
}
