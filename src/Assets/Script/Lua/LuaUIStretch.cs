/*
 * Lets Lua scripts read and write the fields of a UIStretch component through native callbacks
 * that all follow one pattern. Each callback resolves stack slot 1 to a UIStretch through
 * Funcs.GetObj and raises a Lua error with a traceback if that fails. A getter then pushes one
 * value and returns 1, and a setter reads slot 2, assigns it and returns 0. Register collects the
 * callbacks into a method table, published as mtUIStretch and wrapped by mtpUIStretch through
 * __index. SetMtLink must run after this Register and after the one that creates mtpMonoBehaviour,
 * because it chains the two and builds the UIStretch global.
 */
using System;
using LuaInterface;
using UnityEngine;
using System.Security.AccessControl;
using System.Collections.Generic;
using Object = UnityEngine.Object;

namespace LuaInterface
{
public class LuaUIStretch
{
	/// <summary>
	/// Refers to the same dictionary object that LuaStatic.objs held when this type was
	/// initialized, so get_isnil looks objects up in the shared registry keyed by userdata address.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// Returns the camera as a wrapped object, or as the wrapper for null when the field is unset,
	/// so Lua always receives exactly one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_uiCamera
	public static int get_uiCamera (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		// Every callback in this class has the same precondition. Slot 1 must resolve to a
		// UIStretch, otherwise lua_error raises a Lua error carrying the "nullobj call" traceback.
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if( retv0.uiCamera==null)
			LuaStatic.addGameObject2Lua(L, null,string.Empty );
		else 
			LuaStatic.addGameObject2Lua(L, retv0.uiCamera,"Camera" );
		return 1;
	}


	/// <summary>
	/// A nil in slot 2 clears the field. Any other value goes through an explicit cast, so a
	/// wrapped object that is not a Camera throws InvalidCastException instead of being ignored.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_uiCamera
	public static int set_uiCamera (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(!LuaDLL.lua_isnil(L,2))
		{
			retv0.uiCamera=(Camera)Funcs.GetObj(L,2);
		}
		else
		{
			retv0.uiCamera=null;
		}
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_container
	public static int get_container (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Mirrors get_uiCamera, but tags a non-null result with the type name "GameObject".
		if( retv0.container==null)
			LuaStatic.addGameObject2Lua(L, null,string.Empty );
		else 
			LuaStatic.addGameObject2Lua(L, retv0.container,"GameObject" );
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_container
	public static int set_container (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The nil test comes before the cast, so a Lua nil clears the container instead of
		// reaching the GameObject cast.
		if(!LuaDLL.lua_isnil(L,2))
		{
			retv0.container=(GameObject)Funcs.GetObj(L,2);
		}
		else
		{
			retv0.container=null;
		}
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_style
	public static int get_style (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The enum travels as its underlying integer, and set_style converts it back.
		LuaDLL.lua_pushinteger(L, (int)retv0.style);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_style
	public static int set_style (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The integer is cast straight to UIStretch.Style, and C# accepts values that match no
		// named member. For example, 99 is stored as is.
		retv0.style=(UIStretch.Style)LuaDLL.lua_tointeger(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_runOnlyOnce
	public static int get_runOnlyOnce (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaDLL.lua_pushboolean(L, retv0.runOnlyOnce);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_runOnlyOnce
	public static int set_runOnlyOnce (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// This uses Lua truthiness: only nil and false give false, so a Lua 0 or an empty string
		// turns runOnlyOnce on.
		retv0.runOnlyOnce=(bool)LuaDLL.lua_toboolean(L,2);
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_relativeSize
	public static int get_relativeSize (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Vector2 values cross the boundary through the LuaStatic helpers, so the Lua-side shape
		// is whatever WriteVector2ToLua and ReadVector2FromLua agree on.
		LuaStatic.WriteVector2ToLua(L,retv0.relativeSize);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_relativeSize
	public static int set_relativeSize (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector2 v2;
		// The value read from slot 2 replaces the temporary Vector2 before it is assigned.
		v2 = new Vector2();v2=(Vector2)LuaStatic.ReadVector2FromLua(L,2);
		retv0.relativeSize=v2;
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_initialSize
	public static int get_initialSize (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaStatic.WriteVector2ToLua(L,retv0.initialSize);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_initialSize
	public static int set_initialSize (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector2 v2;
		v2 = new Vector2();v2=(Vector2)LuaStatic.ReadVector2FromLua(L,2);
		retv0.initialSize=v2;
		return 0;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_borderPadding
	public static int get_borderPadding (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		LuaStatic.WriteVector2ToLua(L,retv0.borderPadding);
		return 1;
	}


	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//set_borderPadding
	public static int set_borderPadding (IntPtr L)
	{
		UIStretch retv0 = Funcs.GetObj(L,1) as UIStretch;
		if( retv0 == null )
		{
			LuaStatic.traceback(L,"nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		Vector2 v2;
		v2 = new Vector2();v2=(Vector2)LuaStatic.ReadVector2FromLua(L,2);
		retv0.borderPadding=v2;
		return 0;
	}


	/// <summary>
	/// Unlike the other callbacks, this one raises no error for a missing object. It answers the
	/// question instead, so Lua can test a reference before using it.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	//get_isnil
	public static int get_isnil (IntPtr L)
	{
		IntPtr udata0 = LuaDLL.lua_touserdata(L,1);
		UIStretch luaobj0=null;
		object ret;
		// An address that is not in the registry counts as nil. An entry that is found must be a
		// UIStretch or null, or the cast throws, and the pushed result is that entry's null
		// comparison.
		if(objs.TryGetValue(udata0.ToInt64(),out ret))
		{
			luaobj0=(UIStretch)ret;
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
		// The new method table stays at index -1 during the whole sequence, so each setfield at -2
		// stores the function just pushed into it under the matching Lua name.
		LuaDLL.lua_newtable(L);

		LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
		LuaDLL.lua_setfield(L, -2, "get_uiCamera");

		LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
		LuaDLL.lua_setfield(L, -2, "set_uiCamera");

		LuaDLL.lua_pushstdcallcfunction(L, get_container);
		LuaDLL.lua_setfield(L, -2, "get_container");

		LuaDLL.lua_pushstdcallcfunction(L, set_container);
		LuaDLL.lua_setfield(L, -2, "set_container");

		LuaDLL.lua_pushstdcallcfunction(L, get_style);
		LuaDLL.lua_setfield(L, -2, "get_style");

		LuaDLL.lua_pushstdcallcfunction(L, set_style);
		LuaDLL.lua_setfield(L, -2, "set_style");

		LuaDLL.lua_pushstdcallcfunction(L, get_runOnlyOnce);
		LuaDLL.lua_setfield(L, -2, "get_runOnlyOnce");

		LuaDLL.lua_pushstdcallcfunction(L, set_runOnlyOnce);
		LuaDLL.lua_setfield(L, -2, "set_runOnlyOnce");

		LuaDLL.lua_pushstdcallcfunction(L, get_relativeSize);
		LuaDLL.lua_setfield(L, -2, "get_relativeSize");

		LuaDLL.lua_pushstdcallcfunction(L, set_relativeSize);
		LuaDLL.lua_setfield(L, -2, "set_relativeSize");

		LuaDLL.lua_pushstdcallcfunction(L, get_initialSize);
		LuaDLL.lua_setfield(L, -2, "get_initialSize");

		LuaDLL.lua_pushstdcallcfunction(L, set_initialSize);
		LuaDLL.lua_setfield(L, -2, "set_initialSize");

		LuaDLL.lua_pushstdcallcfunction(L, get_borderPadding);
		LuaDLL.lua_setfield(L, -2, "get_borderPadding");

		LuaDLL.lua_pushstdcallcfunction(L, set_borderPadding);
		LuaDLL.lua_setfield(L, -2, "set_borderPadding");

		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");

		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");	
	
		// The table is duplicated because setglobal pops its argument, and the original is still
		// needed to build the wrapper.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtUIStretch");

		// mtpUIStretch is a fresh table whose __index points at the method table, so it can act as
		// a metatable for other tables. The final pop leaves the Lua stack as it was on entry.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtp" + "UIStretch");
		LuaDLL.lua_pop(L, 1);
	}

	public static void SetMtLink(IntPtr L)
	{
		// Making mtpMonoBehaviour the metatable of mtUIStretch means any name missing from the
		// UIStretch methods is looked up in the MonoBehaviour ones.
		LuaDLL.lua_getglobal(L, "mtUIStretch");
		LuaDLL.lua_getglobal(L, "mtp" + "MonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);

		// The next table becomes the UIStretch global. It holds the type name and a __gc handler
		// that points at LuaStatic.GameObjectGC.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "UIStretch");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");

		// The stack is now mtUIStretch, the named table, an empty table and createcstable. Each
		// pushvalue of -4 copies one of the first three, since every push moves the target one
		// slot deeper.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);

		// pcall consumes the function and its three copies and keeps no results, so the original
		// three tables are left as they were.
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// This pops the empty table and makes it the metatable of the named table. setglobal then
		// publishes the named table as UIStretch, and the pop removes mtUIStretch.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "UIStretch");
		LuaDLL.lua_pop(L, 1);
	}
}
}
