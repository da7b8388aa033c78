/*
 * Lets Lua read and write two float properties, Dist2Came and Aspect, on an
 * ECGUIComponentMovieBackground, and check whether a handle still points at a live component. Each
 * accessor takes the component as argument 1 and raises a Lua error with a traceback when it is
 * null or destroyed. Register publishes the callbacks as mtECGUIComponentMovieBackground and
 * mtpECGUIComponentMovieBackground. SetMtLink, which must run after Register, chains them to
 * mtpMonoBehaviour and creates the ECGUIComponentMovieBackground global.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace LuaInterface
{
public class LuaECGUIComponentMovieBackground
{
    /// <summary>
    /// The same dictionary instance as LuaStatic.objs, shared by every bridge.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_Dist2Came(System.IntPtr L)
	{
	
		ECGUIComponentMovieBackground obj = Funcs.GetObj(L, 1) as ECGUIComponentMovieBackground;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// The float widens to a Lua number without loss.
		LuaDLL.lua_pushnumber(L, obj.Dist2Came);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_Dist2Came(System.IntPtr L)
	{
	
		ECGUIComponentMovieBackground obj = Funcs.GetObj(L, 1) as ECGUIComponentMovieBackground;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// lua_tonumber gives 0 for a non-numeric argument 2, so a bad value sets Dist2Came to 0
		// rather than failing. The double is then narrowed to float.
		obj.Dist2Came = (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_Aspect(System.IntPtr L)
	{
	
		ECGUIComponentMovieBackground obj = Funcs.GetObj(L, 1) as ECGUIComponentMovieBackground;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		LuaDLL.lua_pushnumber(L, obj.Aspect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_Aspect(System.IntPtr L)
	{
	
		ECGUIComponentMovieBackground obj = Funcs.GetObj(L, 1) as ECGUIComponentMovieBackground;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// Same conversion as set_Dist2Came: non-numeric input becomes 0.
		obj.Aspect = (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil(System.IntPtr L)
	{
		// Looks up the raw userdata address in objs. An unknown address or a destroyed component
		// both report true.
		System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
        ECGUIComponentMovieBackground obj = null;
        object temp = null;
        if (objs.TryGetValue(p.ToInt64(), out temp))
        {
            obj = (ECGUIComponentMovieBackground)temp;
            LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
		
		return 1;
	}

	/// <summary>
	/// Fills the method table, saves it as the mt global, wraps it in an __index proxy saved as the
	/// mtp global, then pops it.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_Dist2Came);
		LuaDLL.lua_setfield(L, -2, "get_Dist2Came");
		LuaDLL.lua_pushstdcallcfunction(L, set_Dist2Came);
		LuaDLL.lua_setfield(L, -2, "set_Dist2Came");
		LuaDLL.lua_pushstdcallcfunction(L, get_Aspect);
		LuaDLL.lua_setfield(L, -2, "get_Aspect");
		LuaDLL.lua_pushstdcallcfunction(L, set_Aspect);
		LuaDLL.lua_setfield(L, -2, "set_Aspect");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtECGUIComponentMovieBackground");

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpECGUIComponentMovieBackground");

		LuaDLL.lua_pop(L, 1);
	}

	
	/// <summary>
	/// Requires Register to have run. Links the method table to mtpMonoBehaviour, then passes the
	/// method, class and new tables to createcstable.
	/// </summary>
	public static void SetMtLink(System.IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtECGUIComponentMovieBackground");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ECGUIComponentMovieBackground");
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

		LuaDLL.lua_setglobal(L, "ECGUIComponentMovieBackground");
		LuaDLL.lua_pop(L, 1);
	}
}
}
