/*
 * Binds UIDragDropContainer to Lua with accessors for its reparentTarget Transform, plus get_isnil
 * and unbind. Each accessor resolves its receiver from slot 1 and raises a "nullobj call" Lua
 * error when that is not a UIDragDropContainer; the setter takes the new value from slot 2.
 * Register publishes mtUIDragDropContainer and mtpUIDragDropContainer, whose __index is the
 * former. SetMtLink must follow it to chain to mtpMonoBehaviour and publish the global
 * UIDragDropContainer.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Object=UnityEngine.Object;
namespace LuaInterface
{
public class LuaUIDragDropContainer
{
	public static readonly Dictionary<long,object> objs=LuaStatic.objs;

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_reparentTarget(IntPtr L)
	{
		UIDragDropContainer a=Funcs.GetObj(L,1) as UIDragDropContainer;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Null goes to addGameObject2Lua without a type name; a set target is tagged "Transform".
		if(a.reparentTarget==null)
		{
			LuaStatic.addGameObject2Lua(L,null);
		}else
		{
			LuaStatic.addGameObject2Lua(L,a.reparentTarget,typeof(Transform).Name);
		}
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_reparentTarget(IntPtr L)
	{
		UIDragDropContainer a=Funcs.GetObj(L,1) as UIDragDropContainer;
		if(a==null)
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// nil clears the target. Other values are resolved and explicitly cast, throwing
		// InvalidCastException if the object is not a Transform.
		if(!LuaDLL.lua_isnil(L,2))
		{
			a.reparentTarget = (Transform)Funcs.GetObj(L,2);
		}else
		{
			a.reparentTarget = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		IntPtr obj_ptr=LuaDLL.lua_touserdata(L,1);
		UIDragDropContainer obj=null;
		object _tObj=null;
		// A missing address, such as 0 for a non-userdata value, reports true; otherwise the
		// entry's own null check decides.
		if(objs.TryGetValue(obj_ptr.ToInt64(),out _tObj))
		{
			obj=(UIDragDropContainer)_tObj;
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
		LuaDLL.lua_pushstdcallcfunction(L,get_reparentTarget);
		LuaDLL.lua_setfield(L,-2, "get_reparentTarget");
		LuaDLL.lua_pushstdcallcfunction(L,set_reparentTarget);
		LuaDLL.lua_setfield(L,-2, "set_reparentTarget");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L,-2, "get_isnil");
        LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L,-2,"unbind");
        // Duplicating the table lets one copy become mtUIDragDropContainer and the other the
        // __index of mtpUIDragDropContainer; the pop then restores the stack.
        LuaDLL.lua_pushvalue(L,-1);
		LuaDLL.lua_setglobal(L,"mtUIDragDropContainer");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L,-2);
		LuaDLL.lua_setfield(L,-2, "__index");
		LuaDLL.lua_setglobal(L,"mtpUIDragDropContainer");
		LuaDLL.lua_pop(L,1);
	}

	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L,"mtUIDragDropContainer");
		LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L,"UIDragDropContainer");
		LuaDLL.lua_setfield(L,-2,"name");

		LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L,-2,"__gc");
		LuaDLL.lua_newtable(L);//create a table as csnew
		LuaDLL.lua_getglobal(L,"createcstable");
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pushvalue(L,-4);
		LuaDLL.lua_pcall(L,3,0,0);
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"UIDragDropContainer");
		LuaDLL.lua_pop(L,1);
	}
}
}
