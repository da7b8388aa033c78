/*
 * Registers ECGUIComponentShipControl with Lua with no members of its own, only get_isnil and
 * unbind. Every other lookup depends on the link SetMtLink makes to mtpMonoBehaviour. get_isnil
 * reports true for an address missing from LuaStatic.objs or for a destroyed component. Register
 * must come before SetMtLink, which reads the mtECGUIComponentShipControl global back.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace LuaInterface
{
public class LuaECGUIComponentShipControl
{
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil(System.IntPtr L)
	{
		// The userdata address itself is the dictionary key, and there is no error path.
		System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
        ECGUIComponentShipControl obj = null;
        object temp = null;
        if (objs.TryGetValue(p.ToInt64(), out temp))
        {
            obj = (ECGUIComponentShipControl)temp;
            LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
		
		return 1;
	}

	/// <summary>
	/// Returns with the stack balanced; the method table survives only through the two globals.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtECGUIComponentShipControl");

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpECGUIComponentShipControl");

		LuaDLL.lua_pop(L, 1);
	}

	
	public static void SetMtLink(System.IntPtr L)
	{
		// Fails to link if Register has not yet set this global.
		LuaDLL.lua_getglobal(L, "mtECGUIComponentShipControl");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);

		// Creates the global ECGUIComponentShipControl table with its name and
		// LuaStatic.GameObjectGC under __gc.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ECGUIComponentShipControl");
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

		LuaDLL.lua_setglobal(L, "ECGUIComponentShipControl");
		LuaDLL.lua_pop(L, 1);
	}
}
}
