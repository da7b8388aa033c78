/*
 * Exposes NGUIMath.CalculateRelativeWidgetBounds to Lua through one callback. It uses the same
 * Register-then-SetMtLink table setup as LuaNGUIHTML, but with no parent table to chain to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
namespace LuaInterface {
public class LuaNGUIMath
{
	public static readonly Dictionary<long,object> objs = LuaStatic.objs;
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int CalculateRelativeWidgetBounds2t1b(IntPtr L)
	{
		Transform a = null;
		// Nil passes null for either Transform, while any other value is hard-cast and throws if
		// it is not a Transform.
		if (!LuaDLL.lua_isnil (L, 1)) {
			a = (Transform)Funcs.GetObj(L, 1);
		} else {
			a = null;
		}
        Transform b = null;
		if (!LuaDLL.lua_isnil (L, 2)) {
			b = (Transform)Funcs.GetObj(L, 2);
		} else {
			b = null;
		}
		bool c = false;
		// Lua truthiness applies, so a nil or absent third argument gives false.
		c = LuaDLL.lua_toboolean(L, 3);
		
		Bounds ret =  NGUIMath.CalculateRelativeWidgetBounds( a,  b,  c);
		// The Bounds struct is pushed under its own type name unless index 4 holds a string.
		// lua_isstring also accepts numbers, which then serve as the name in string form.
		string name= ret.GetType().Name;
		if(LuaDLL.lua_isstring(L,4)){
			name = LuaDLL.lua_tostring(L,4);
		}
		LuaStatic.addGameObject2Lua(L, ret, name);
		return 1;
	}

	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, CalculateRelativeWidgetBounds2t1b);
		LuaDLL.lua_setfield(L, -2, "CalculateRelativeWidgetBounds2t1b");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtNGUIMath");
        	LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L,-2,"__index");
		LuaDLL.lua_setglobal(L, "mtpNGUIMath");
		LuaDLL.lua_pop(L, 1);
	}

	public static void SetMtLink(IntPtr L)
	{
		// Unlike LuaNGUIHTML, mtNGUIMath gets no parent metatable, so only its own two entries
		// resolve.
		LuaDLL.lua_getglobal(L, "mtNGUIMath");
		LuaDLL.lua_newtable(L);     //metatable
		LuaDLL.lua_pushstring(L, "NGUIMath");
		LuaDLL.lua_setfield(L, -2, "name");
    LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc"); 
	 LuaDLL.lua_newtable(L);     //OBjectTables 
  LuaDLL.lua_getglobal(L, "createcstable"); 
  LuaDLL.lua_pushvalue(L, -4);  
  LuaDLL.lua_pushvalue(L, -4);
  LuaDLL.lua_pushvalue(L, -4);
  LuaDLL.lua_pcall(L, 3, 0, 0);
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"NGUIMath");
		LuaDLL.lua_pop(L, 1);
	}
}
}
