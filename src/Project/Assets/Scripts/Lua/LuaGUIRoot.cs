/*
 * Gives Lua static accessors for the GUI root objects and cameras that GUIRoot returns; none of
 * them takes an object argument. Each accessor fetches its value, picks a type name, hands both to
 * LuaStatic.addGameObject2Lua and reports one result. Register publishes the functions as
 * mtGUIRoot and mtpGUIRoot. SetMtLink then builds the global GUIRoot table without chaining
 * mtGUIRoot to a base table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
	public class LuaGUIRoot
	{
		public LuaGUIRoot ()
		{
		}
	public readonly static Dictionary<Int64, System.Object> objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetUIRootObj( System.IntPtr L)
	{
		GameObject _ret = GUIRoot.GetUIRootObj();
		// The type name defaults to the runtime type of the returned object, which may be a
		// subclass name.
		string _strTypeName = _ret != null ? _ret.GetType().Name : string.Empty;
		// An optional string at argument 1 overrides that name; lua_isstring also accepts numbers,
		// so GetUIRootObj(5) passes "5" as the type name.
		if (LuaDLL.lua_isstring(L, 1))
		{
			_strTypeName = LuaDLL.lua_tostring(L, 1);
		}
		// A null result is always passed with an empty type name, so any name given at argument 1
		// is ignored in that case.
		if(_ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, _ret, _strTypeName);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetUIRoot( System.IntPtr L)
	{
		UIRoot _ret = GUIRoot.GetUIRoot();
		string _strTypeName = _ret != null ? _ret.GetType().Name : string.Empty;
		if (LuaDLL.lua_isstring(L, 1))
		{
			_strTypeName = LuaDLL.lua_tostring(L, 1);
		}
		if(_ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, _ret, _strTypeName);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetCameraObj( System.IntPtr L)
	{
		GameObject _ret = GUIRoot.GetCameraObj();
		string _strTypeName = _ret != null ? _ret.GetType().Name : string.Empty;
		if (LuaDLL.lua_isstring(L, 1))
		{
			_strTypeName = LuaDLL.lua_tostring(L, 1);
		}
		if(_ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, _ret, _strTypeName);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetCamera( System.IntPtr L)
	{
		Camera _ret = GUIRoot.GetCamera();
		string _strTypeName = _ret != null ? _ret.GetType().Name : string.Empty;
		if (LuaDLL.lua_isstring(L, 1))
		{
			_strTypeName = LuaDLL.lua_tostring(L, 1);
		}
		if(_ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, _ret, _strTypeName);
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetUICamera( System.IntPtr L)
	{
		UICamera _ret = GUIRoot.GetUICamera();
		string _strTypeName = _ret != null ? _ret.GetType().Name : string.Empty;
		if (LuaDLL.lua_isstring(L, 1))
		{
			_strTypeName = LuaDLL.lua_tostring(L, 1);
		}
		if(_ret == null)
		{
			LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
			LuaStatic.addGameObject2Lua(L, _ret, _strTypeName);
		}
		return 1;
	}

		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, GetUIRootObj);
			LuaDLL.lua_setfield(L, -2, "GetUIRootObj");
			LuaDLL.lua_pushstdcallcfunction(L, GetUIRoot);
			LuaDLL.lua_setfield(L, -2, "GetUIRoot");
			LuaDLL.lua_pushstdcallcfunction(L, GetCameraObj);
			LuaDLL.lua_setfield(L, -2, "GetCameraObj");
			LuaDLL.lua_pushstdcallcfunction(L, GetCamera);
			LuaDLL.lua_setfield(L, -2, "GetCamera");
			LuaDLL.lua_pushstdcallcfunction(L, GetUICamera);
			LuaDLL.lua_setfield(L, -2, "GetUICamera");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtGUIRoot");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpGUIRoot");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			// Unlike LuaFxOne.SetMtLink, no base metatable is attached here, so mtGUIRoot only
			// offers its own functions.
			LuaDLL.lua_getglobal(L, "mtGUIRoot");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "GUIRoot");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The stack is traced as in LuaFxOne: createcstable receives mtGUIRoot, the name table
			// and the new table, and that new table becomes the name table's metatable.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "GUIRoot");

			LuaDLL.lua_pop(L, 1);
		}
	}
}
