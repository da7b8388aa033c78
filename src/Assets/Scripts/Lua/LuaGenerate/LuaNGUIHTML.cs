/*
 * Exposes NGUIHTML to Lua as a table of C callbacks: property getters and setters, four method
 * wrappers and a liveness check. Instance callbacks read the NGUIHTML object at Lua stack index 1
 * and any argument at index 2. The callbacks for the static current* members have no receiver, so
 * they take their value at index 1. Register builds the method table and publishes it as
 * mtNGUIHTML, with a proxy mtpNGUIHTML whose __index points at it. SetMtLink runs afterwards,
 * chains missing lookups to mtpMonoBehaviour and publishes the NGUIHTML global. Each callback
 * returns how many values it left on the Lua stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
namespace LuaInterface {
public class LuaNGUIHTML
{
	/// <summary>
	/// The same dictionary instance as LuaStatic.objs, keyed by the address of each Lua userdata as
	/// a long; get_isnil is the only callback here that reads it directly.
	/// </summary>
	public static readonly Dictionary<long,object> objs = LuaStatic.objs;
	/// <summary>
	/// MonoPInvokeCallback lets Mono's ahead-of-time builds hand this static method to native Lua
	/// as a lua_CFunction; every callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_html(IntPtr L)
	{
		// The 'as' cast turns a differently typed object into null instead of throwing, and the
		// next line reports that as a Lua error with a "nullobj call" traceback.
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// One string is pushed, which matches the return count of 1.
		LuaDLL.lua_pushstring(L, self.html);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_html(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// Setters push nothing, hence return 0; the new value sits at index 2, after the receiver.
		self.html = LuaDLL.lua_tostring(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_currentRoot(IntPtr L)
	{
		// This is a static member shared by every NGUIHTML, so no receiver is read. A null root is
		// still pushed, with an empty type name, so Lua always receives exactly one value.
		if (NGUIHTML.currentRoot == null)
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		else
			LuaStatic.addGameObject2Lua(L, NGUIHTML.currentRoot, "UIRoot"); 
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_currentRoot(IntPtr L)
	{
		// The new root is read from index 1, so a colon-style call would find the object there
		// instead. Nil clears the root; any other value is hard-cast, so a non-UIRoot throws
		// InvalidCastException rather than becoming null.
		if (!LuaDLL.lua_isnil (L, 1)) {
			NGUIHTML.currentRoot = (UIRoot)Funcs.GetObj(L, 1);
		} else {
			NGUIHTML.currentRoot = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_currentDepth(IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, NGUIHTML.currentDepth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_currentDepth(IntPtr L)
	{
		// lua_tointeger yields 0 for a non-number, so calling this with no argument resets the
		// depth to 0.
		NGUIHTML.currentDepth = LuaDLL.lua_tointeger(L, 1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_currentLabelOverflow(IntPtr L)
	{
		// Enums cross to Lua as their underlying integer, and Lua must pass the same numbers back
		// to the setter.
		LuaDLL.lua_pushinteger(L, (int)NGUIHTML.currentLabelOverflow);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_currentLabelOverflow(IntPtr L)
	{
		// The enum cast does no range check: an integer that matches no Overflow member is stored
		// as it is.
		NGUIHTML.currentLabelOverflow = (UILabel.Overflow)LuaDLL.lua_tointeger(L, 1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_currentLabelCrispness(IntPtr L)
	{
		LuaDLL.lua_pushinteger(L, (int)NGUIHTML.currentLabelCrispness);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_currentLabelCrispness(IntPtr L)
	{
		// This uses the same unchecked integer-to-enum cast as set_currentLabelOverflow.
		NGUIHTML.currentLabelCrispness = (UILabel.Crispness)LuaDLL.lua_tointeger(L, 1);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_currentDefaultFont(IntPtr L)
	{
		// This follows the same null-with-empty-name pattern as get_currentRoot and is tagged
		// "Font" otherwise.
		if (NGUIHTML.currentDefaultFont == null)
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		else
			LuaStatic.addGameObject2Lua(L, NGUIHTML.currentDefaultFont, "Font"); 
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_currentDefaultFont(IntPtr L)
	{
		if (!LuaDLL.lua_isnil (L, 1)) {
			// Nil clears the font, while any non-Font value makes the hard cast throw.
			NGUIHTML.currentDefaultFont = (Font)Funcs.GetObj(L, 1);
		} else {
			NGUIHTML.currentDefaultFont = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get__html(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// _html is a separate field from html, and reading or writing one here leaves the other
		// untouched.
		LuaDLL.lua_pushstring(L, self._html);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set__html(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		self._html = LuaDLL.lua_tostring(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_maxLineWidth(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, self.maxLineWidth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_maxLineWidth(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		self.maxLineWidth = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_autoScroll(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, (int)self.autoScroll);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_autoScroll(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// The value is cast to NGUIHTML.AutoScrollType without a range check, so unknown integers
		// are kept as they are.
		self.autoScroll = (NGUIHTML.AutoScrollType)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_depth(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, self.depth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_depth(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// This is the per-instance depth, distinct from the static currentDepth handled above; a
		// non-number at index 2 stores 0.
		self.depth = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_labelOverflow(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, (int)self.labelOverflow);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_labelOverflow(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// The value goes through an unchecked integer cast to UILabel.Overflow, the same as the
		// static variant but stored on this instance.
		self.labelOverflow = (UILabel.Overflow)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_labelCrispness(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, (int)self.labelCrispness);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_labelCrispness(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		self.labelCrispness = (UILabel.Crispness)LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_defaultFont(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// Exactly one value is pushed either way: null with an empty name, or the font tagged
		// "Font".
		if (self.defaultFont == null)
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		else
			LuaStatic.addGameObject2Lua(L, self.defaultFont, "Font"); 
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_defaultFont(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// Nil at index 2 clears the font; anything else must be a Font, or the hard cast throws.
		if (!LuaDLL.lua_isnil (L, 2)) {
			self.defaultFont = (Font)Funcs.GetObj(L, 2);
		} else {
			self.defaultFont = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_height(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, self.height);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_height(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		self.height = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_width(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushinteger(L, self.width);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_width(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		self.width = LuaDLL.lua_tointeger(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_target(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// This is tagged "Transform" when set, so Lua receives the target under that type name.
		if (self.target == null)
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		else
			LuaStatic.addGameObject2Lua(L, self.target, "Transform"); 
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_target(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		if (!LuaDLL.lua_isnil (L, 2)) {
			// A value other than a Transform throws InvalidCastException here instead of being
			// ignored.
			self.target = (Transform)Funcs.GetObj(L, 2);
		} else {
			self.target = null;
		}
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_forseUpdateNow(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		LuaDLL.lua_pushboolean(L, self.forseUpdateNow);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_forseUpdateNow(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// lua_toboolean follows Lua truthiness, where only nil and false give false. A missing
		// argument therefore clears the flag, while 0 or an empty string sets it.
		self.forseUpdateNow = LuaDLL.lua_toboolean(L, 2);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int ForceHtmlText(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// The text is read from index 2 and handed straight to the instance method, and nothing is
		// returned to Lua.
		string content = null;
		content = LuaDLL.lua_tostring(L, 2);
		self.ForceHtmlText(content);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int ForceUpdate(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// This takes no arguments beyond the receiver and pushes no result.
		self.ForceUpdate();
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int TotlaHeight(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		// The integer result is pushed as the single return value; TotalWidth below does the same.
		int ret = self.TotlaHeight();
		LuaDLL.lua_pushinteger(L, ret);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int TotalWidth(IntPtr L)
	{
		NGUIHTML self = Funcs.GetObj(L, 1) as NGUIHTML;
		if (self == null) { LuaStatic.traceback(L, "nullobj call"); LuaDLL.lua_error (L);return 1; } 

		int ret = self.TotalWidth();
		LuaDLL.lua_pushinteger(L, ret);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		// The userdata address is read directly and used as the key into objs, so an address with
		// no entry reports true.
		IntPtr p=LuaDLL.lua_touserdata(L, 1);
		NGUIHTML self=null;
		object thisobj=null;
		if(LuaNGUIHTML.objs.TryGetValue(p.ToInt64(),out thisobj))
		{ 
			// The stored object is cast to NGUIHTML before the null test, so any == overload that
			// type inherits decides the answer. A stored value of another type would throw here.
			self=(NGUIHTML)thisobj;
			LuaDLL.lua_pushboolean(L, self == null);
			return 1;
		} 
		LuaDLL.lua_pushboolean(L, true);
		return 1;
	}

	/// <summary>
	/// The net stack effect is zero. The method table is built on top and copied once for the
	/// mtNGUIHTML global. A second table with __index set to the method table becomes mtpNGUIHTML,
	/// and the final pop removes the method table.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_html);
		LuaDLL.lua_setfield(L, -2, "get_html");
		LuaDLL.lua_pushstdcallcfunction(L, set_html);
		LuaDLL.lua_setfield(L, -2, "set_html");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentRoot);
		LuaDLL.lua_setfield(L, -2, "get_currentRoot");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentRoot);
		LuaDLL.lua_setfield(L, -2, "set_currentRoot");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentDepth);
		LuaDLL.lua_setfield(L, -2, "get_currentDepth");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentDepth);
		LuaDLL.lua_setfield(L, -2, "set_currentDepth");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentLabelOverflow);
		LuaDLL.lua_setfield(L, -2, "get_currentLabelOverflow");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentLabelOverflow);
		LuaDLL.lua_setfield(L, -2, "set_currentLabelOverflow");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentLabelCrispness);
		LuaDLL.lua_setfield(L, -2, "get_currentLabelCrispness");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentLabelCrispness);
		LuaDLL.lua_setfield(L, -2, "set_currentLabelCrispness");
		LuaDLL.lua_pushstdcallcfunction(L, get_currentDefaultFont);
		LuaDLL.lua_setfield(L, -2, "get_currentDefaultFont");
		LuaDLL.lua_pushstdcallcfunction(L, set_currentDefaultFont);
		LuaDLL.lua_setfield(L, -2, "set_currentDefaultFont");
		LuaDLL.lua_pushstdcallcfunction(L, get__html);
		LuaDLL.lua_setfield(L, -2, "get__html");
		LuaDLL.lua_pushstdcallcfunction(L, set__html);
		LuaDLL.lua_setfield(L, -2, "set__html");
		LuaDLL.lua_pushstdcallcfunction(L, get_maxLineWidth);
		LuaDLL.lua_setfield(L, -2, "get_maxLineWidth");
		LuaDLL.lua_pushstdcallcfunction(L, set_maxLineWidth);
		LuaDLL.lua_setfield(L, -2, "set_maxLineWidth");
		LuaDLL.lua_pushstdcallcfunction(L, get_autoScroll);
		LuaDLL.lua_setfield(L, -2, "get_autoScroll");
		LuaDLL.lua_pushstdcallcfunction(L, set_autoScroll);
		LuaDLL.lua_setfield(L, -2, "set_autoScroll");
		LuaDLL.lua_pushstdcallcfunction(L, get_depth);
		LuaDLL.lua_setfield(L, -2, "get_depth");
		LuaDLL.lua_pushstdcallcfunction(L, set_depth);
		LuaDLL.lua_setfield(L, -2, "set_depth");
		LuaDLL.lua_pushstdcallcfunction(L, get_labelOverflow);
		LuaDLL.lua_setfield(L, -2, "get_labelOverflow");
		LuaDLL.lua_pushstdcallcfunction(L, set_labelOverflow);
		LuaDLL.lua_setfield(L, -2, "set_labelOverflow");
		LuaDLL.lua_pushstdcallcfunction(L, get_labelCrispness);
		LuaDLL.lua_setfield(L, -2, "get_labelCrispness");
		LuaDLL.lua_pushstdcallcfunction(L, set_labelCrispness);
		LuaDLL.lua_setfield(L, -2, "set_labelCrispness");
		LuaDLL.lua_pushstdcallcfunction(L, get_defaultFont);
		LuaDLL.lua_setfield(L, -2, "get_defaultFont");
		LuaDLL.lua_pushstdcallcfunction(L, set_defaultFont);
		LuaDLL.lua_setfield(L, -2, "set_defaultFont");
		LuaDLL.lua_pushstdcallcfunction(L, get_height);
		LuaDLL.lua_setfield(L, -2, "get_height");
		LuaDLL.lua_pushstdcallcfunction(L, set_height);
		LuaDLL.lua_setfield(L, -2, "set_height");
		LuaDLL.lua_pushstdcallcfunction(L, get_width);
		LuaDLL.lua_setfield(L, -2, "get_width");
		LuaDLL.lua_pushstdcallcfunction(L, set_width);
		LuaDLL.lua_setfield(L, -2, "set_width");
		LuaDLL.lua_pushstdcallcfunction(L, get_target);
		LuaDLL.lua_setfield(L, -2, "get_target");
		LuaDLL.lua_pushstdcallcfunction(L, set_target);
		LuaDLL.lua_setfield(L, -2, "set_target");
		LuaDLL.lua_pushstdcallcfunction(L, get_forseUpdateNow);
		LuaDLL.lua_setfield(L, -2, "get_forseUpdateNow");
		LuaDLL.lua_pushstdcallcfunction(L, set_forseUpdateNow);
		LuaDLL.lua_setfield(L, -2, "set_forseUpdateNow");
		LuaDLL.lua_pushstdcallcfunction(L, ForceHtmlText);
		LuaDLL.lua_setfield(L, -2, "ForceHtmlText");
		LuaDLL.lua_pushstdcallcfunction(L, ForceUpdate);
		LuaDLL.lua_setfield(L, -2, "ForceUpdate");
		LuaDLL.lua_pushstdcallcfunction(L, TotlaHeight);
		LuaDLL.lua_setfield(L, -2, "TotlaHeight");
		LuaDLL.lua_pushstdcallcfunction(L, TotalWidth);
		LuaDLL.lua_setfield(L, -2, "TotalWidth");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind maps to LuaStatic.removeGameObjectFrameCache rather than to a member of NGUIHTML.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// This duplicates the method table so that setglobal can consume the copy and leave the
		// original for the proxy below.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtNGUIHTML");
		// The proxy table holds only __index, so every lookup through mtpNGUIHTML falls through to
		// the method table.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L,-2,"__index");
		LuaDLL.lua_setglobal(L, "mtpNGUIHTML");
		LuaDLL.lua_pop(L, 1);
	}

	/// <summary>
	/// This must run after the Register calls, since it reads the mtNGUIHTML and mtpMonoBehaviour
	/// globals. If mtpMonoBehaviour is still nil, the method table is left without a metatable.
	/// </summary>
	public static void SetMtLink(IntPtr L)
	{
		LuaDLL.lua_getglobal(L, "mtNGUIHTML");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour"); 
		// Makes mtpMonoBehaviour the metatable of mtNGUIHTML, so a key missing from the NGUIHTML
		// methods is looked up through that table's __index.
		LuaDLL.lua_setmetatable(L, -2);
		// The stack is now [methods, meta], and meta later becomes the NGUIHTML global holding the
		// type name and the __gc handler.
		LuaDLL.lua_newtable(L);     //metatable
		LuaDLL.lua_pushstring(L, "NGUIHTML");
		LuaDLL.lua_setfield(L, -2, "name");
    LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc"); 
	 LuaDLL.lua_newtable(L);     //OBjectTables 
  LuaDLL.lua_getglobal(L, "createcstable"); 
  // With the stack at [methods, meta, objtable, createcstable], each -4 picks the next of the
  // first three in turn. createcstable therefore receives methods, meta and objtable in that
  // order.
  LuaDLL.lua_pushvalue(L, -4);  
  LuaDLL.lua_pushvalue(L, -4);
  LuaDLL.lua_pushvalue(L, -4);
  // The call takes three arguments and asks for no results.
  LuaDLL.lua_pcall(L, 3, 0, 0);
		// Pops the object table and makes it the metatable of meta, leaving [methods, meta].
		// setglobal then consumes meta, and the pop removes methods.
		LuaDLL.lua_setmetatable(L,-2);
		LuaDLL.lua_setglobal(L,"NGUIHTML");
		LuaDLL.lua_pop(L, 1);
	}
}
}
