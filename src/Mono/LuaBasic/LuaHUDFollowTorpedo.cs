/*
 * Exposes HUDFollowTorpedo to Lua as static C callbacks. Each accessor takes the component from
 * Lua stack slot 1, reads or writes one field, and returns how many values it left on the stack.
 * Register builds the callback table and publishes it under two globals: the method table itself
 * and a proxy whose __index points at it. SetMtLink must run after that, and after the
 * MonoBehaviour binding has published mtpMonoBehaviour, so that missing keys fall through to that
 * binding and the global class table gets its name, __gc hook and createcstable metatable.
 */
namespace LuaInterface
{
using System;
using System.Collections.Generic;
	using UnityEngine;
public class LuaHUDFollowTorpedo
{
	public LuaHUDFollowTorpedo() {}
	/// <summary>
	/// Assigns the LuaStatic.objs dictionary instance itself, so get_isnil reads the same
	/// pointer-to-object entries every other binding registers.
	/// </summary>
	public static readonly Dictionary<long, object> objs = LuaStatic.objs;
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_Host(IntPtr L)
	{
		// Slot 1 is the self argument; if GetObj returns null or an object of another type, the
		// as-cast gives null and the error path below is taken.
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		// Records a traceback with this message and raises a Lua error; this path still returns 1.
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// Casting both sides to UnityEngine.Object uses Unity's overloaded equality, so a
		// destroyed GameObject counts as null here and is not wrapped for Lua.
		if ((UnityEngine.Object)o.Host != (UnityEngine.Object)null) {
			LuaStatic.addGameObject2Lua(L, o.Host, "GameObject");
		} else {
			// The null case goes through the same helper, so the getter reports exactly one result
			// either way.
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_Host(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// An explicit nil clears the field; any other value is cast straight to GameObject, so a
		// wrapped object of another type throws InvalidCastException.
		if(!LuaDLL.lua_isnil(L,2)){
			o.Host=(UnityEngine.GameObject)Funcs.GetObj(L,2);
		}
		else{
			o.Host=null;
		}
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_target(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if ((UnityEngine.Object)o.target != (UnityEngine.Object)null) {
			// target is a Transform, so it is wrapped with the "Transform" tag rather than
			// "GameObject".
			LuaStatic.addGameObject2Lua(L, o.target, "Transform");
		} else {
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_target(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		if(!LuaDLL.lua_isnil(L,2)){
			o.target=(UnityEngine.Transform)Funcs.GetObj(L,2);
		}
		else{
			o.target=null;
		}
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_disableIfInvisible(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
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
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// lua_toboolean maps nil and false to false and every other value to true, so a call
		// without a second argument turns the flag off.
		o.disableIfInvisible= LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_enableAll(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaDLL.lua_pushboolean(L, o.enableAll);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_enableAll(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		o.enableAll= LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_cullDistance(IntPtr L)
	{
		// cullDistance is static, so no instance is fetched and one value is shared by every
		// HUDFollowTorpedo.
		LuaDLL.lua_pushnumber(L, HUDFollowTorpedo.cullDistance);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_cullDistance(IntPtr L)
	{
		// With no self argument the value sits in slot 1, not 2. A non-numeric value converts to
		// 0, and the double is narrowed to float: 12.75 stays 12.75, but 1e40 becomes infinity.
		HUDFollowTorpedo.cullDistance= (float)LuaDLL.lua_tonumber(L, 1);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_cullZDepth(IntPtr L)
	{
		LuaDLL.lua_pushnumber(L, HUDFollowTorpedo.cullZDepth);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_cullZDepth(IntPtr L)
	{
		HUDFollowTorpedo.cullZDepth= (float)LuaDLL.lua_tonumber(L, 1);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_offset(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// The helper writes the Vector3 to the stack, and the getter counts it as one returned
		// value.
		LuaStatic.WriteVector3ToLua(L, o.offset);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_offset(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// The default is overwritten at once by the vector read from slot 2.
		Vector3 v = default(Vector3);v=LuaStatic.ReadVector3FromLua(L,2);
		o.offset=v;
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isFriend(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaDLL.lua_pushboolean(L, o.isFriend);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_isFriend(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		o.isFriend= LuaDLL.lua_toboolean(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_exposeDist(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		LuaDLL.lua_pushnumber(L, o.exposeDist);
		return 1;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int set_exposeDist(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
		// Same conversion as the static setters, but read from slot 2 because slot 1 holds the
		// instance.
		o.exposeDist= (float)LuaDLL.lua_tonumber(L, 2);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int SetVisible(IntPtr L)
	{
		HUDFollowTorpedo o=Funcs.GetObj(L,1) as HUDFollowTorpedo;
		if(null==o){
		LuaStatic.traceback(L, "nullobj call");
		LuaDLL.lua_error(L);
		return 1;
	}
			// Forwards the slot-2 boolean to the component's own SetVisible; any value other than
			// nil or false counts as true.
			bool arg0=false;
		arg0= LuaDLL.lua_toboolean(L, 2);
		o.SetVisible(arg0);
		return 0;
	}
	[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
	public static int get_isnil(IntPtr L)
	{
		// The userdata address is the key into objs. An address never registered, or one whose
		// entry is null, reports true; an entry of another type makes the cast throw.
		IntPtr p = LuaDLL.lua_touserdata(L, 1);
		HUDFollowTorpedo u=null;
		object o = null;if (objs.TryGetValue(p.ToInt64(), out o)){u=(HUDFollowTorpedo)o;
		LuaDLL.lua_pushboolean(L, (null==u));
		}else{
		LuaDLL.lua_pushboolean(L, true);}
		return 1;
	}
	public static void Register(IntPtr L)
	{
		// The new method table stays at -1 while each callback is pushed above it, which is why
		// every setfield targets -2.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstdcallcfunction(L, get_Host);
		LuaDLL.lua_setfield(L, -2, "get_Host");
		LuaDLL.lua_pushstdcallcfunction(L, set_Host);
		LuaDLL.lua_setfield(L, -2, "set_Host");
		LuaDLL.lua_pushstdcallcfunction(L, get_target);
		LuaDLL.lua_setfield(L, -2, "get_target");
		LuaDLL.lua_pushstdcallcfunction(L, set_target);
		LuaDLL.lua_setfield(L, -2, "set_target");
		LuaDLL.lua_pushstdcallcfunction(L, get_disableIfInvisible);
		LuaDLL.lua_setfield(L, -2, "get_disableIfInvisible");
		LuaDLL.lua_pushstdcallcfunction(L, set_disableIfInvisible);
		LuaDLL.lua_setfield(L, -2, "set_disableIfInvisible");
		LuaDLL.lua_pushstdcallcfunction(L, get_enableAll);
		LuaDLL.lua_setfield(L, -2, "get_enableAll");
		LuaDLL.lua_pushstdcallcfunction(L, set_enableAll);
		LuaDLL.lua_setfield(L, -2, "set_enableAll");
		LuaDLL.lua_pushstdcallcfunction(L, get_cullDistance);
		LuaDLL.lua_setfield(L, -2, "get_cullDistance");
		LuaDLL.lua_pushstdcallcfunction(L, set_cullDistance);
		LuaDLL.lua_setfield(L, -2, "set_cullDistance");
		LuaDLL.lua_pushstdcallcfunction(L, get_cullZDepth);
		LuaDLL.lua_setfield(L, -2, "get_cullZDepth");
		LuaDLL.lua_pushstdcallcfunction(L, set_cullZDepth);
		LuaDLL.lua_setfield(L, -2, "set_cullZDepth");
		LuaDLL.lua_pushstdcallcfunction(L, get_offset);
		LuaDLL.lua_setfield(L, -2, "get_offset");
		LuaDLL.lua_pushstdcallcfunction(L, set_offset);
		LuaDLL.lua_setfield(L, -2, "set_offset");
		LuaDLL.lua_pushstdcallcfunction(L, get_isFriend);
		LuaDLL.lua_setfield(L, -2, "get_isFriend");
		LuaDLL.lua_pushstdcallcfunction(L, set_isFriend);
		LuaDLL.lua_setfield(L, -2, "set_isFriend");
		LuaDLL.lua_pushstdcallcfunction(L, get_exposeDist);
		LuaDLL.lua_setfield(L, -2, "get_exposeDist");
		LuaDLL.lua_pushstdcallcfunction(L, set_exposeDist);
		LuaDLL.lua_setfield(L, -2, "set_exposeDist");
		LuaDLL.lua_pushstdcallcfunction(L,SetVisible );
		LuaDLL.lua_setfield(L, -2, "SetVisible");
		LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
		LuaDLL.lua_setfield(L, -2, "get_isnil");
		// unbind is the shared LuaStatic cache-removal callback, not a member of this class.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
		LuaDLL.lua_setfield(L, -2, "unbind");
		// The copy lets setglobal consume one reference while the method table stays on the stack
		// for the proxy built next.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtHUDFollowTorpedo");
		// The proxy's __index is the method table, and the proxy is published as
		// mtpHUDFollowTorpedo. The final pop removes the method table, leaving the stack as it was
		// on entry.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpHUDFollowTorpedo");
		LuaDLL.lua_pop(L,1);
	}
	public static void SetMtLink(IntPtr L)
	{
		// Setting mtpMonoBehaviour as the metatable of this method table makes keys missing here
		// resolve through its __index. Both globals must already exist.
		LuaDLL.lua_getglobal(L, "mtHUDFollowTorpedo");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);
		// After the next pushes the stack holds the method table, class table N (name, __gc), a
		// fresh table G and createcstable.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "HUDFollowTorpedo");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		// Each pushvalue at -4 copies the next of the three tables, because every push moves them
		// one slot deeper. createcstable is called with the method table, N and G, and no results
		// are kept.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// G is popped and becomes N's metatable. N is then stored as the global HUDFollowTorpedo,
		// and the last pop drops the method table.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "HUDFollowTorpedo");
		LuaDLL.lua_pop(L,1);
	}
}
}
