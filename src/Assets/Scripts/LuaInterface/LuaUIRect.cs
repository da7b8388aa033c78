/*
 * Exposes the members of UIRect to Lua as C callbacks that read and write the Lua stack. Most
 * callbacks take the UIRect from stack slot 1 through Funcs.GetObj and raise a Lua error with a
 * traceback when it is not one. They then read or set a property, or call a method with arguments
 * from later slots, and return the number of values they pushed. Register must run first: it
 * builds the method table and publishes it as the globals mtUIRect and mtpUIRect. SetMtLink runs
 * afterwards and also needs the global mtpMonoBehaviour, which it chains mtUIRect to, and it
 * creates the global UIRect table.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using AOT;
namespace LuaInterface {
public class LuaUIRect {
	/// <summary>
	/// Holds a reference to the same dictionary as LuaStatic.objs, so entries added elsewhere are
	/// visible here. get_isnil looks it up by the userdata address converted to a long.
	/// </summary>
	public readonly static Dictionary<long, object> objs = LuaStatic.objs;

	/// <summary>
	/// Each getter follows this pattern: validate slot 1, push a single result and return 1. The
	/// return after lua_error only completes the C# method, because lua_error does not return
	/// normally in Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_cachedGameObject(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// A null property still pushes one value, by passing null and an empty type name to
		// addGameObject2Lua, so Lua always receives exactly one result.
		if( o.cachedGameObject == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			// The string is the type name passed along with the object to addGameObject2Lua. The
			// other object getters pass "Transform", "Camera", "UIRect", "UIRoot" or "AnchorPoint"
			// in the same way.
			LuaStatic.addGameObject2Lua( L, (o.cachedGameObject as object), "GameObject" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_cachedTransform(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.cachedTransform == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.cachedTransform as object), "Transform" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_anchorCamera(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.anchorCamera == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.anchorCamera as object), "Camera" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isFullyAnchored(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Boolean properties are pushed as plain Lua booleans, with no wrapper object, and need no
		// null branch.
		LuaDLL.lua_pushboolean( L, o.isFullyAnchored );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isAnchoredHorizontally(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		LuaDLL.lua_pushboolean( L, o.isAnchoredHorizontally );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isAnchoredVertically(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		LuaDLL.lua_pushboolean( L, o.isAnchoredVertically );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_canBeAnchored(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		LuaDLL.lua_pushboolean( L, o.canBeAnchored );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_parent(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// The parent is handed to Lua under the "UIRect" type name, so Lua code can call these
		// same bindings on it.
		if( o.parent == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.parent as object), "UIRect" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_root(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.root == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			// The root is tagged "UIRoot", not "UIRect", and is passed to addGameObject2Lua under
			// that type name.
			LuaStatic.addGameObject2Lua( L, (o.root as object), "UIRoot" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isAnchored(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		LuaDLL.lua_pushboolean( L, o.isAnchored );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_alpha(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// The float alpha goes out as a Lua number. A Lua number written back may lose precision
		// when set_alpha narrows it to float.
		LuaDLL.lua_pushnumber( L, o.alpha );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_alpha(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// A setter returns 0 because it pushes nothing. lua_tonumber yields 0 for a value that is
		// not a number or a numeric string, so a bad argument sets alpha to 0 and raises no error.
		o.alpha = (float)LuaDLL.lua_tonumber( L, 2 );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_localCorners(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Builds a 1-based Lua array from the corner array. For a four-corner array the table gets
		// keys 1 to 4, and an empty array gives an empty table.
		int i = 0;
		LuaDLL.lua_newtable( L );
		foreach( var v in o.localCorners ) { 
			// The stack goes from [table] to [table, vec]. Pushing i gives [table, vec, i], and
			// lua_insert(-2) swaps this to [table, i, vec]. settable(-3) then stores table[i] =
			// vec and pops both, leaving only the table.
			LuaStatic.WriteVector3ToLua( L, v );
			i++;
			LuaDLL.lua_pushnumber( L, i );
			LuaDLL.lua_insert( L, -2 );
			LuaDLL.lua_settable( L, -3 );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_worldCorners(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		int i = 0;
		LuaDLL.lua_newtable( L );
		// The same stack sequence as in get_localCorners, applied to the world-space corners.
		foreach( var v in o.worldCorners ) { 
			LuaStatic.WriteVector3ToLua( L, v );
			i++;
			LuaDLL.lua_pushnumber( L, i );
			LuaDLL.lua_insert( L, -2 );
			LuaDLL.lua_settable( L, -3 );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_leftAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.leftAnchor == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.leftAnchor as object), "AnchorPoint" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_leftAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// A nil argument clears the anchor. Any other value is cast straight to
		// UIRect.AnchorPoint, so an object of another type makes the cast throw
		// InvalidCastException inside the callback.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			o.leftAnchor = (UIRect.AnchorPoint)Funcs.GetObj( L, 2 );
		} else {
			o.leftAnchor = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_rightAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.rightAnchor == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.rightAnchor as object), "AnchorPoint" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_rightAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Same nil-or-cast rule as set_leftAnchor, applied to the right anchor.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			o.rightAnchor = (UIRect.AnchorPoint)Funcs.GetObj( L, 2 );
		} else {
			o.rightAnchor = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_bottomAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.bottomAnchor == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.bottomAnchor as object), "AnchorPoint" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_bottomAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Same nil-or-cast rule as set_leftAnchor, applied to the bottom anchor.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			o.bottomAnchor = (UIRect.AnchorPoint)Funcs.GetObj( L, 2 );
		} else {
			o.bottomAnchor = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_topAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		if( o.topAnchor == null ) {
			LuaStatic.addGameObject2Lua( L, null, string.Empty );
		} else {
			LuaStatic.addGameObject2Lua( L, (o.topAnchor as object), "AnchorPoint" );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_topAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Same nil-or-cast rule as set_leftAnchor, applied to the top anchor.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			o.topAnchor = (UIRect.AnchorPoint)Funcs.GetObj( L, 2 );
		} else {
			o.topAnchor = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_updateAnchors(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// The enum crosses to Lua as its underlying integer, so Lua code compares it against
		// numeric values, not names.
		LuaDLL.lua_pushinteger( L, (int)o.updateAnchors );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_updateAnchors(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// The C# cast from int to UIRect.AnchorUpdate accepts any integer, including values that
		// match no named member of the enum.
		o.updateAnchors = (UIRect.AnchorUpdate)LuaDLL.lua_tointeger( L, 2 );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_finalAlpha(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		LuaDLL.lua_pushnumber( L, o.finalAlpha );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_finalAlpha(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		o.finalAlpha = (float)LuaDLL.lua_tonumber( L, 2 );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int CalculateFinalAlpha(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// The frame id comes from slot 2. A missing or non-numeric argument reads as 0 through
		// lua_tointeger, and that 0 is passed on as the frame id.
		int frameID = 0;
		frameID = (int)LuaDLL.lua_tointeger( L, 2 );		
		float f = o.CalculateFinalAlpha( frameID );
		LuaDLL.lua_pushnumber( L, f );
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Invalidate(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		bool includeChildren= false;
		// lua_toboolean is false only for nil and false, so an omitted argument means
		// includeChildren = false, while 0 or an empty string mean true.
		includeChildren = (bool)LuaDLL.lua_toboolean( L, 2 );		
		o.Invalidate( includeChildren );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int GetSides(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		Transform relativeTo= null;
		// A nil second argument passes null as relativeTo. Any other value must be a Transform, or
		// the cast throws.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			relativeTo = (Transform)Funcs.GetObj( L, 2 );
		} else {
			relativeTo = null;
		}
		Vector3[] v = o.GetSides( relativeTo );
		int i = 0;
		// The sides are returned as a 1-based Lua array, built with the same push, insert and
		// settable sequence as get_localCorners.
		LuaDLL.lua_newtable( L );
		foreach( var v0 in v ) { 
			LuaStatic.WriteVector3ToLua( L, v0 );
			i++;
			LuaDLL.lua_pushnumber( L, i );
			LuaDLL.lua_insert( L, -2 );
			LuaDLL.lua_settable( L, -3 );
		}
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int Update(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Calls UIRect.Update directly from Lua, outside whatever schedule Unity uses to call it.
		// The callback returns 0 because nothing is pushed.
		o.Update();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int UpdateAnchors(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		o.UpdateAnchors();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetAnchor(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		Transform t= null;
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			t = (Transform)Funcs.GetObj( L, 2 );
		} else {
			t = null;
		}
		o.SetAnchor( t );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetAnchor_2(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		GameObject go= null;
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			go = (GameObject)Funcs.GetObj( L, 2 );
		} else {
			go = null;
		}
		o.SetAnchor( go );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetAnchor_3(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		GameObject go= null;
		// Slot 2 holds the GameObject or nil. Slots 3 to 6 are read as integers in left, bottom,
		// right, top order, the order the C# overload takes them, and missing ones become 0.
		if( LuaDLL.lua_isnil( L, 2 ) == false ) {
			go = (GameObject)Funcs.GetObj( L, 2 );
		} else {
			go = null;
		}
		int left = 0;
		left = (int)LuaDLL.lua_tointeger( L, 3 );		
		int bottom = 0;
		bottom = (int)LuaDLL.lua_tointeger( L, 4 );		
		int right = 0;
		right = (int)LuaDLL.lua_tointeger( L, 5 );		
		int top = 0;
		top = (int)LuaDLL.lua_tointeger( L, 6 );		
		o.SetAnchor( go, left, bottom, right, top );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ResetAnchors(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		o.ResetAnchors();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int SetRect(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Arguments are read positionally: x, y, width and height from slots 2 to 5. Missing or
		// non-numeric values become 0 before the call.
		float x = 0;
		x = (float)LuaDLL.lua_tonumber( L, 2 );		
		float y = 0;
		y = (float)LuaDLL.lua_tonumber( L, 3 );		
		float width = 0;
		width = (float)LuaDLL.lua_tonumber( L, 4 );		
		float height = 0;
		height = (float)LuaDLL.lua_tonumber( L, 5 );		
		o.SetRect( x,y,width,height );
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int ParentHasChanged(IntPtr L) {
		UIRect o = Funcs.GetObj( L, 1 ) as UIRect;
		if( o == null ) {
			LuaStatic.traceback( L, "nullobj call" );
			LuaDLL.lua_error( L );
			return 1;
		}
		// Forwards the call with no arguments and pushes nothing, so the callback returns 0.
		o.ParentHasChanged();
		return 0;
	}

	/// <summary>
	/// Unlike the other callbacks, this does not go through Funcs.GetObj. It takes the raw userdata
	/// pointer in slot 1 and looks it up in objs directly.
	/// </summary>
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L) {
		IntPtr p = LuaDLL.lua_touserdata( L, 1 );
		UIRect o=null;
		object obj = null;
		// An address missing from objs reports true. When the address is found, the result is
		// whether the stored object compares equal to null.
		if( objs.TryGetValue( p.ToInt64(), out obj ) == true ) {
			o = (UIRect)obj;
			LuaDLL.lua_pushboolean( L, o == null );
		} else {
			LuaDLL.lua_pushboolean( L, true );
		}
		return 1;
	}
	public static void Register(IntPtr L) {
		// The method table stays on top of the stack while each pushstdcallcfunction/setfield pair
		// adds one entry. setfield(-2) pops the function and stores it under the given key.
		LuaDLL.lua_newtable( L );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_cachedGameObject) );
		LuaDLL.lua_setfield( L, -2, "get_cachedGameObject" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_cachedTransform) );
		LuaDLL.lua_setfield( L, -2, "get_cachedTransform" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_anchorCamera) );
		LuaDLL.lua_setfield( L, -2, "get_anchorCamera" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_isFullyAnchored) );
		LuaDLL.lua_setfield( L, -2, "get_isFullyAnchored" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_isAnchoredHorizontally) );
		LuaDLL.lua_setfield( L, -2, "get_isAnchoredHorizontally" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_isAnchoredVertically) );
		LuaDLL.lua_setfield( L, -2, "get_isAnchoredVertically" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_canBeAnchored) );
		LuaDLL.lua_setfield( L, -2, "get_canBeAnchored" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_parent) );
		LuaDLL.lua_setfield( L, -2, "get_parent" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_root) );
		LuaDLL.lua_setfield( L, -2, "get_root" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_isAnchored) );
		LuaDLL.lua_setfield( L, -2, "get_isAnchored" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_alpha) );
		LuaDLL.lua_setfield( L, -2, "get_alpha" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_alpha) );
		LuaDLL.lua_setfield( L, -2, "set_alpha" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_localCorners) );
		LuaDLL.lua_setfield( L, -2, "get_localCorners" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_worldCorners) );
		LuaDLL.lua_setfield( L, -2, "get_worldCorners" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_leftAnchor) );
		LuaDLL.lua_setfield( L, -2, "get_leftAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_leftAnchor) );
		LuaDLL.lua_setfield( L, -2, "set_leftAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_rightAnchor) );
		LuaDLL.lua_setfield( L, -2, "get_rightAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_rightAnchor) );
		LuaDLL.lua_setfield( L, -2, "set_rightAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_bottomAnchor) );
		LuaDLL.lua_setfield( L, -2, "get_bottomAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_bottomAnchor) );
		LuaDLL.lua_setfield( L, -2, "set_bottomAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_topAnchor) );
		LuaDLL.lua_setfield( L, -2, "get_topAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_topAnchor) );
		LuaDLL.lua_setfield( L, -2, "set_topAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_updateAnchors) );
		LuaDLL.lua_setfield( L, -2, "get_updateAnchors" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_updateAnchors) );
		LuaDLL.lua_setfield( L, -2, "set_updateAnchors" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_finalAlpha) );
		LuaDLL.lua_setfield( L, -2, "get_finalAlpha" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( set_finalAlpha) );
		LuaDLL.lua_setfield( L, -2, "set_finalAlpha" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( CalculateFinalAlpha) );
		LuaDLL.lua_setfield( L, -2, "CalculateFinalAlpha" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( Invalidate) );
		LuaDLL.lua_setfield( L, -2, "Invalidate" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( GetSides) );
		LuaDLL.lua_setfield( L, -2, "GetSides" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( Update) );
		LuaDLL.lua_setfield( L, -2, "Update" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( UpdateAnchors) );
		LuaDLL.lua_setfield( L, -2, "UpdateAnchors" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( SetAnchor) );
		LuaDLL.lua_setfield( L, -2, "SetAnchor" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( SetAnchor_2) );
		LuaDLL.lua_setfield( L, -2, "SetAnchor_2" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( SetAnchor_3) );
		LuaDLL.lua_setfield( L, -2, "SetAnchor_3" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( ResetAnchors) );
		LuaDLL.lua_setfield( L, -2, "ResetAnchors" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( SetRect) );
		LuaDLL.lua_setfield( L, -2, "SetRect" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( ParentHasChanged) );
		LuaDLL.lua_setfield( L, -2, "ParentHasChanged" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( get_isnil) );
		LuaDLL.lua_setfield( L, -2, "get_isnil" );
		// "unbind" is bound to the shared LuaStatic.removeGameObjectFrameCache, not to a
		// UIRect-specific callback.
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( LuaStatic.removeGameObjectFrameCache) );
		LuaDLL.lua_setfield( L, -2, "unbind" );
		// The table is duplicated because setglobal pops its argument. The original copy must stay
		// on the stack for the proxy table built next.
		LuaDLL.lua_pushvalue( L, -1 );
		LuaDLL.lua_setglobal( L, "mtUIRect" );

		// Stack goes [methods, proxy], then [methods, proxy, methods]. Setting __index on the
		// proxy to the method table makes mtpUIRect serve lookups from it, and setglobal pops the
		// proxy. The final pop removes the method table, leaving the stack as it was on entry.
		LuaDLL.lua_newtable( L );
		LuaDLL.lua_pushvalue( L, -2 );
		LuaDLL.lua_setfield( L, -2, "__index" );
		LuaDLL.lua_setglobal( L, "mtpUIRect" );
		LuaDLL.lua_pop( L, 1 );
	}
	public static void SetMtLink(IntPtr L) {
		// Expects Register to have run, so that mtUIRect exists, and expects mtpMonoBehaviour to
		// be registered already. setmetatable pops mtpMonoBehaviour and makes it the metatable of
		// mtUIRect, so keys mtUIRect lacks are looked up through it.
		LuaDLL.lua_getglobal( L, "mtUIRect" );
		LuaDLL.lua_getglobal( L, "mtpMonoBehaviour" );
		LuaDLL.lua_setmetatable( L, -2 );

		// Stack goes [mtUIRect, T]. T receives the name "UIRect" and a __gc entry bound to
		// LuaStatic.GameObjectGC, and later becomes the global UIRect.
		LuaDLL.lua_newtable( L );
		LuaDLL.lua_pushstring( L, "UIRect" );
		LuaDLL.lua_setfield( L, -2, "name" );
		LuaDLL.lua_pushstdcallcfunction( L, new lua_CFunction( LuaStatic.GameObjectGC) );
		LuaDLL.lua_setfield( L, -2, "__gc" );
		// Stack goes [mtUIRect, T, U, createcstable]. Each pushvalue(-4) reaches one slot further
		// down, because the previous push shifted the stack. This pushes mtUIRect, then T, then U,
		// so the call is createcstable(mtUIRect, T, U) with no results kept.
		LuaDLL.lua_newtable( L );
		LuaDLL.lua_getglobal( L, "createcstable" );
		LuaDLL.lua_pushvalue( L, -4 );
		LuaDLL.lua_pushvalue( L, -4 );
		LuaDLL.lua_pushvalue( L, -4 );
		LuaDLL.lua_pcall( L, 3, 0, 0 );
		// After pcall the stack is [mtUIRect, T, U]. setmetatable(-2) pops U and makes it T's
		// metatable, setglobal publishes T as UIRect, and the pop removes mtUIRect, so the stack
		// ends as it began.
		LuaDLL.lua_setmetatable( L, -2 );
		LuaDLL.lua_setglobal( L, "UIRect" );
		LuaDLL.lua_pop( L, 1 );
		
	}
}
}
