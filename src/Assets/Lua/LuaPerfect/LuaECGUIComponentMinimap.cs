/*
 * Exposes an ECGUIComponentMinimap to Lua as static C callbacks. Each callback reads its arguments
 * off the Lua stack, calls the matching property or method on the component, and pushes any result
 * back. Every callback except get_isnil takes the component as argument 1 and raises a Lua error
 * when it is missing or destroyed. Register builds the method table and publishes it as the
 * globals mtECGUIComponentMinimap and mtpECGUIComponentMinimap. SetMtLink reads the first of those
 * globals back, so Register must run before it. get_isnil checks liveness through the shared
 * LuaStatic.objs dictionary, keyed by userdata address.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace LuaInterface
{
public class LuaECGUIComponentMinimap
{
    /// <summary>
    /// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so entries added
    /// anywhere else are seen here.
    /// </summary>
    public static readonly Dictionary<long, object> objs = LuaStatic.objs;

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_mapRect(System.IntPtr L)
	{
	
		// The as-cast turns an argument 1 of any other type into null, so it takes the error
		// branch below instead of throwing.
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		// Casting both sides to UnityEngine.Object selects Unity's overloaded equality, so a
		// component that has been destroyed but is still referenced also counts as null.
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    // Builds a traceback for the message and raises it as a Lua error, so a call on a dead
		    // component never reaches obj.mapRect.
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// Pushes the Rect as one Lua value, which is what the return count of 1 declares.
		LuaStatic.WriteRectToLua(L, obj.mapRect);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_mapRect(System.IntPtr L)
	{
	
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		UnityEngine.Rect v = new UnityEngine.Rect();
		// The new value comes from argument 2; setters push nothing, hence return 0.
		v = LuaStatic.ReadRectFromLua(L, 2);
		obj.mapRect = v;
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_pilotLineEnd(System.IntPtr L)
	{
	
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		LuaStatic.WriteVector3ToLua(L, obj.pilotLineEnd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_pilotLineEnd(System.IntPtr L)
	{
	
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		UnityEngine.Vector3 v = new UnityEngine.Vector3();
		v = LuaStatic.ReadVector3FromLua(L, 2);
		obj.pilotLineEnd = v;
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_showPilotLine(System.IntPtr L)
	{
	
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		LuaDLL.lua_pushboolean(L, obj.showPilotLine);
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_showPilotLine(System.IntPtr L)
	{
	
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// lua_toboolean follows Lua truthiness: nil and false give false, while 0 or an empty
		// string give true.
		obj.showPilotLine = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int PutToMini(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		UnityEngine.Vector3 arg0 = new UnityEngine.Vector3();
		UnityEngine.Vector3 v;
		v = LuaStatic.ReadVector3FromLua(L, 2);
		arg0 = v;
		UnityEngine.GameObject arg1 = null;
		// An explicit nil passes null; any other value goes through a direct cast, which throws
		// InvalidCastException if it is not a GameObject.
		if (!LuaDLL.lua_isnil(L, 3))
		{
		arg1 =  (UnityEngine.GameObject)Funcs.GetObj(L, 3);
		}
		else
		{
		   arg1 = null;
		}
		
		obj.PutToMini(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ScaleToMini(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		System.Single arg0 = 0;
		// lua_tonumber gives 0 for a value that is neither a number nor a numeric string, and the
		// double is narrowed to float, e.g. 0.1 becomes 0.100000001.
		arg0 = (float)LuaDLL.lua_tonumber(L, 2);
		UnityEngine.GameObject arg1 = null;
		if (!LuaDLL.lua_isnil(L, 3))
		{
		arg1 =  (UnityEngine.GameObject)Funcs.GetObj(L, 3);
		}
		else
		{
		   arg1 = null;
		}
		
		obj.ScaleToMini(arg0,arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetHost(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlayer arg0 = null;
		// An explicit nil in argument 2 hands null to SetHost; any other value is cast directly to
		// ECComponentPlayer.
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlayer)Funcs.GetObj(L, 2);
		}
		else
		{
		   arg0 = null;
		}
		
		obj.SetHost(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int AddPlayerFriend(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlayer arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlayer)Funcs.GetObj(L, 2);
		}
		else 
		{
		   arg0 = null;
		}
		UnityEngine.GameObject o = obj.AddPlayerFriend(arg0);
		// The Lua-side type name defaults to the runtime class name of the result, which for a
		// GameObject is "GameObject".
		string tname = (o != null? o.GetType().Name : String.Empty);
		// An optional argument 3 overrides that name; lua_isstring is also true for numbers, so 5
		// becomes the name "5".
		if (LuaDLL.lua_isstring(L, 3))
		{
		    tname = LuaDLL.lua_tostring(L, 3);
		}
		// A null result goes to addGameObject2Lua with an empty name, ignoring any override from
		// argument 3.
		if (o == null)
		{
		    LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
		    LuaStatic.addGameObject2Lua(L, o, tname);
		}
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int AddPlayerEnemy(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlayer arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlayer)Funcs.GetObj(L, 2);
		}
		else 
		{
		   arg0 = null;
		}
		UnityEngine.GameObject o = obj.AddPlayerEnemy(arg0);
		// Same naming rule as AddPlayerFriend: the class name by default, argument 3 overrides it,
		// and a null result gets an empty name.
		string tname = (o != null? o.GetType().Name : String.Empty);
		if (LuaDLL.lua_isstring(L, 3))
		{
		    tname = LuaDLL.lua_tostring(L, 3);
		}
		if (o == null)
		{
		    LuaStatic.addGameObject2Lua(L, null, String.Empty);
		}
		else
		{
		    LuaStatic.addGameObject2Lua(L, o, tname);
		}
		return 1;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int AddPlane(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlane arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlane)Funcs.GetObj(L, 2);
		}
		else
		{
		   arg0 = null;
		}
		
		obj.AddPlane(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ShowDeadPlayer(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		// ShowDeadPlayer, RemovePlayer and RemovePlane all read argument 2 the same way: an
		// explicit nil becomes null, anything else is cast directly.
		ECComponentPlayer arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlayer)Funcs.GetObj(L, 2);
		}
		else 
		{
		   arg0 = null;
		}
		
		obj.ShowDeadPlayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int RemovePlayer(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlayer arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlayer)Funcs.GetObj(L, 2);
		}
		else 
		{
		   arg0 = null;
		}
		
		obj.RemovePlayer(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int RemovePlane(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		ECComponentPlane arg0 = null;
		if (!LuaDLL.lua_isnil(L, 2))
		{
		arg0 =  (ECComponentPlane)Funcs.GetObj(L, 2);
		}
		else 
		{
		   arg0 = null;
		}
		
		obj.RemovePlane(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int OnPress(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		System.Boolean arg0 = false;
		// Forwards argument 2 under the same truthiness rule as set_showPilotLine.
		arg0 = LuaDLL.lua_toboolean(L, 2);
		obj.OnPress(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int OnClick(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		obj.OnClick();
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetPilotLine(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		obj.SetPilotLine();
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetMapBox(System.IntPtr L)
	{
		
		ECGUIComponentMinimap obj = Funcs.GetObj(L, 1) as ECGUIComponentMinimap;
		if ( (UnityEngine.Object)obj == (UnityEngine.Object)null ) 
		{
		    LuaStatic.traceback(L, "nullobj call");LuaDLL.lua_error(L);return 1;
		}
		
		obj.SetMapBox();
		return 0;
	}

	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil(System.IntPtr L)
	{
		// Unlike the other callbacks this skips Funcs.GetObj and the error path. It uses the raw
		// userdata address at argument 1 as the key into objs.
		System.IntPtr p = LuaDLL.lua_touserdata(L, 1);
        ECGUIComponentMinimap obj = null;
        object temp = null;
        // An address with no entry in objs reports true.
        if (objs.TryGetValue(p.ToInt64(), out temp))
        {
            obj = (ECGUIComponentMinimap)temp;
            // A registered but destroyed component also reports true through Unity's overloaded
            // equality.
            LuaDLL.lua_pushboolean(L, (UnityEngine.Object)obj == (UnityEngine.Object)null);
        }
        else
        {
            LuaDLL.lua_pushboolean(L, true);
        }
		
		return 1;
	}

	/// <summary>
	/// Leaves the Lua stack as it found it: the method table is pushed, filled, stored in two
	/// globals, and popped at the end.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		// Each pushstdcallcfunction/setfield pair stores one callback in the table at -2, under
		// the name Lua calls it by, and pops the function.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_mapRect);
		LuaDLL.lua_setfield(L, -2, "get_mapRect");
		LuaDLL.lua_pushstdcallcfunction(L, set_mapRect);
		LuaDLL.lua_setfield(L, -2, "set_mapRect");
		LuaDLL.lua_pushstdcallcfunction(L, get_pilotLineEnd);
		LuaDLL.lua_setfield(L, -2, "get_pilotLineEnd");
		LuaDLL.lua_pushstdcallcfunction(L, set_pilotLineEnd);
		LuaDLL.lua_setfield(L, -2, "set_pilotLineEnd");
		LuaDLL.lua_pushstdcallcfunction(L, get_showPilotLine);
		LuaDLL.lua_setfield(L, -2, "get_showPilotLine");
		LuaDLL.lua_pushstdcallcfunction(L, set_showPilotLine);
		LuaDLL.lua_setfield(L, -2, "set_showPilotLine");
		LuaDLL.lua_pushstdcallcfunction(L, PutToMini);
		LuaDLL.lua_setfield(L, -2, "PutToMini");
		LuaDLL.lua_pushstdcallcfunction(L, ScaleToMini);
		LuaDLL.lua_setfield(L, -2, "ScaleToMini");
		LuaDLL.lua_pushstdcallcfunction(L, SetHost);
		LuaDLL.lua_setfield(L, -2, "SetHost");
		LuaDLL.lua_pushstdcallcfunction(L, AddPlayerFriend);
		LuaDLL.lua_setfield(L, -2, "AddPlayerFriend");
		LuaDLL.lua_pushstdcallcfunction(L, AddPlayerEnemy);
		LuaDLL.lua_setfield(L, -2, "AddPlayerEnemy");
		LuaDLL.lua_pushstdcallcfunction(L, AddPlane);
		LuaDLL.lua_setfield(L, -2, "AddPlane");
		LuaDLL.lua_pushstdcallcfunction(L, ShowDeadPlayer);
		LuaDLL.lua_setfield(L, -2, "ShowDeadPlayer");
		LuaDLL.lua_pushstdcallcfunction(L, RemovePlayer);
		LuaDLL.lua_setfield(L, -2, "RemovePlayer");
		LuaDLL.lua_pushstdcallcfunction(L, RemovePlane);
		LuaDLL.lua_setfield(L, -2, "RemovePlane");
		LuaDLL.lua_pushstdcallcfunction(L, OnPress);
		LuaDLL.lua_setfield(L, -2, "OnPress");
		LuaDLL.lua_pushstdcallcfunction(L, OnClick);
		LuaDLL.lua_setfield(L, -2, "OnClick");
		LuaDLL.lua_pushstdcallcfunction(L, SetPilotLine);
		LuaDLL.lua_setfield(L, -2, "SetPilotLine");
		LuaDLL.lua_pushstdcallcfunction(L, SetMapBox);
		LuaDLL.lua_setfield(L, -2, "SetMapBox");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind maps to LuaStatic.removeGameObjectFrameCache, the same shared handler the other
		// bridges register.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// setglobal consumes the copy, so the method table itself stays on the stack for the proxy
		// step.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtECGUIComponentMinimap");

		// mtpECGUIComponentMinimap is a separate table whose __index is the method table. Any
		// value using it as a metatable therefore falls back to these callbacks for missing keys.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpECGUIComponentMinimap");

		// Pops the method table, balancing the stack.
		LuaDLL.lua_pop(L, 1);
	}

	
	/// <summary>
	/// Reads mtECGUIComponentMinimap from the globals, so Register must already have run.
	/// </summary>
	public static void SetMtLink(System.IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtECGUIComponentMinimap");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		// Makes mtpMonoBehaviour the metatable of the method table, so names missing here continue
		// through its __index. If that global is still nil, lua_setmetatable clears the metatable
		// instead.
		LuaDLL.lua_setmetatable(L, -2);

		// Builds the table that becomes the global ECGUIComponentMinimap, holding the type name
		// and LuaStatic.GameObjectGC under __gc.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "ECGUIComponentMinimap");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");

		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		// The stack is method table, class table, new table, createcstable. Each push at -4 copies
		// the next of the first three, because every push shifts them down by one, so
		// createcstable receives them in that order.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		// Called with 3 arguments and 0 results, so on success only the three tables remain.
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// Pops the new table and makes it the metatable of the class table.
		LuaDLL.lua_setmetatable(L, -2);

		LuaDLL.lua_setglobal(L, "ECGUIComponentMinimap");
		// After the class table is stored as a global, this pop removes the method table and
		// leaves the stack balanced.
		LuaDLL.lua_pop(L, 1);
	}
}
}
