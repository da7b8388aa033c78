/*
 * Binds HudFollowDomain to Lua through static callbacks. Each callback takes the component from
 * stack slot 1, reads or writes one field, and returns the count of values pushed. Register
 * assembles the callback table and publishes it as mtHudFollowDomain, plus a proxy
 * mtpHudFollowDomain whose __index is that table. SetMtLink, run after the MonoBehaviour binding
 * is registered, chains the table to mtpMonoBehaviour and builds the global HudFollowDomain class
 * table. get_isnil checks liveness through the objs map shared with LuaStatic.
 */
namespace LuaInterface
{
using System;
using System.Collections.Generic;
	using UnityEngine;
public class LuaHudFollowDomain
{
	public LuaHudFollowDomain() {}
	/// <summary>
	/// Same dictionary instance as LuaStatic.objs, keyed by the userdata address of each wrapped
	/// object.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_offset(IntPtr L)
	{
		// If GetObj returns null or an object of another type, the as-cast fails and a Lua error
		// is raised with a traceback.
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaStatic.WriteVector3ToLua(L, o.offset);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_offset(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		Vector3 v = default(Vector3);v=LuaStatic.ReadVector3FromLua(L,2);
		o.offset=v;
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_target(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// The casts select Unity's overloaded equality, so a destroyed Transform reaches Lua the
		// same way as an unset one.
		if ((UnityEngine.Object)o.target != (UnityEngine.Object)null) {
			LuaStatic.addGameObject2Lua(L, o.target, "Transform");
		} else {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_target(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// nil clears the reference; other values are cast directly, so a wrapped object that is
		// not a Transform throws InvalidCastException.
		if(!LuaDLL.lua_isnil(L,2)){
			o.target=(UnityEngine.Transform)Funcs.GetObj(L,2);
		}
		else{
			o.target=null;
		}
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_gameCamera(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if ((UnityEngine.Object)o.gameCamera != (UnityEngine.Object)null) {
			// Both camera getters wrap their value with the "Camera" type tag.
			LuaStatic.addGameObject2Lua(L, o.gameCamera, "Camera");
		} else {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_gameCamera(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if(!LuaDLL.lua_isnil(L,2)){
			// Explicit cast to Camera, so a non-nil value of another wrapped type throws rather
			// than clearing the field.
			o.gameCamera=(UnityEngine.Camera)Funcs.GetObj(L,2);
		}
		else{
			o.gameCamera=null;
		}
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_uiCamera(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if ((UnityEngine.Object)o.uiCamera != (UnityEngine.Object)null) {
			LuaStatic.addGameObject2Lua(L, o.uiCamera, "Camera");
		} else {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_uiCamera(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if(!LuaDLL.lua_isnil(L,2)){
			o.uiCamera=(UnityEngine.Camera)Funcs.GetObj(L,2);
		}
		else{
			o.uiCamera=null;
		}
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_disableIfInvisible(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaDLL.lua_pushboolean(L, o.disableIfInvisible);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_disableIfInvisible(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// nil, a missing argument and false all become false; any other Lua value, including 0,
		// becomes true.
		o.disableIfInvisible= LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_bigScaleDistance(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// Pushed with lua_pushinteger, so Lua receives an integer rather than a float.
		LuaDLL.lua_pushinteger(L, o.bigScaleDistance);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_bigScaleDistance(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// lua_tointeger converts the slot-2 value; anything that is not a number or numeric string
		// yields 0.
		o.bigScaleDistance= LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_smallScaleDistance(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaDLL.lua_pushinteger(L, o.smallScaleDistance);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_smallScaleDistance(IntPtr L)
	{
		HudFollowDomain o=Funcs.GetObj(L,1) as HudFollowDomain;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// Set independently of bigScaleDistance; no ordering between the two distances is enforced
		// here.
		o.smallScaleDistance= LuaDLL.lua_tointeger(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		// Looks up the userdata address in objs: absent keys and null entries both report true,
		// and an entry of another type makes the cast throw.
		IntPtr p = LuaDLL.lua_touserdata(L, 1);
		HudFollowDomain u=null;
		object o = null;if (objs.TryGetValue(p.ToInt64(), out o)){u=(HudFollowDomain)o;
		LuaDLL.lua_pushboolean(L, (null==u));
		}else{
		LuaDLL.lua_pushboolean(L, true);}
		return 1;
	}
	public static void Register(IntPtr L)
	{
		// The new table stays at -1 while callbacks are pushed above it, so setfield at -2 stores
		// each one into it.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_offset);
		LuaDLL.lua_setfield(L, -2, "get_offset");
		LuaDLL.lua_pushstdcallcfunction(L, set_offset);
		LuaDLL.lua_setfield(L, -2, "set_offset");
		LuaDLL.lua_pushstdcallcfunction(L, get_target);
		LuaDLL.lua_setfield(L, -2, "get_target");
		LuaDLL.lua_pushstdcallcfunction(L, set_target);
		LuaDLL.lua_setfield(L, -2, "set_target");
		LuaDLL.lua_pushstdcallcfunction(L, get_gameCamera);
		LuaDLL.lua_setfield(L, -2, "get_gameCamera");
		LuaDLL.lua_pushstdcallcfunction(L, set_gameCamera);
		LuaDLL.lua_setfield(L, -2, "set_gameCamera");
		LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
		LuaDLL.lua_setfield(L, -2, "get_uiCamera");
		LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
		LuaDLL.lua_setfield(L, -2, "set_uiCamera");
		LuaDLL.lua_pushstdcallcfunction(L, get_disableIfInvisible);
		LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
		LuaDLL.lua_pushstdcallcfunction(L, set_disableIfInvisible);
		LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
		LuaDLL.lua_pushstdcallcfunction(L, get_bigScaleDistance);
		LuaDLL.lua_setfield(L, -2, "get_bigScaleDistance");
		LuaDLL.lua_pushstdcallcfunction(L, set_bigScaleDistance);
		LuaDLL.lua_setfield(L, -2, "set_bigScaleDistance");
		LuaDLL.lua_pushstdcallcfunction(L, get_smallScaleDistance);
		LuaDLL.lua_setfield(L, -2, "get_smallScaleDistance");
		LuaDLL.lua_pushstdcallcfunction(L, set_smallScaleDistance);
		LuaDLL.lua_setfield(L, -2, "set_smallScaleDistance");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind maps to the shared LuaStatic cache-removal callback, not to a member of this
		// class.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// Duplicating the table lets setglobal consume one copy. The proxy built next takes the
		// other as __index, and the final pop leaves the stack balanced.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtHudFollowDomain");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpHudFollowDomain");
		LuaDLL.lua_pop(L,1);
	}
	public static void SetMtLink(IntPtr L)
	{
		// mtpMonoBehaviour becomes the metatable of this method table, so members exposed by the
		// MonoBehaviour binding resolve through it. Run only after both Register calls have set
		// these globals.
		LuaDLL.lua_getglobal(L, "mtHudFollowDomain");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "HudFollowDomain");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		// The stack then holds the method table, class table, a fresh table and createcstable. The
		// three pushvalue -4 calls copy the three tables in order, as each push moves them one
		// slot deeper.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		// createcstable receives the three tables and its results are discarded. The fresh table
		// then becomes the class table's metatable, the class table is stored as the global
		// HudFollowDomain, and the pop removes the method table.
		LuaDLL.lua_pcall(L, 3, 0, 0);
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "HudFollowDomain");
		LuaDLL.lua_pop(L,1);
	}
}
}
