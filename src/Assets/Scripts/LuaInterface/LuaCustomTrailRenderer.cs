/*
 * Binds the CustomTrailRenderer class to Lua with the same callback pattern as the Component
 * binding: instance callbacks take the wrapped object at argument 1, raise a Lua error when it
 * does not resolve, and push their result. SetLodInfo is the one static callback and takes no
 * object. Register publishes the methods as mtCustomTrailRenderer with the proxy
 * mtpCustomTrailRenderer, and SetMtLink then chains them to mtpMonoBehaviour and creates the
 * global CustomTrailRenderer table.
 */
using System;
using System.Collections.Generic;
namespace LuaInterface
{
	public class LuaCustomTrailRenderer
	{
		/// <summary>
		/// The same dictionary as LuaStatic.objs, read by get_isnil to find the wrapped object by
		/// userdata address.
		/// </summary>
		public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_time (IntPtr L)
		{
			
			CustomTrailRenderer obj = Funcs.GetObj(L, 1) as CustomTrailRenderer;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			// The Single time value is widened to a Lua number.
			LuaDLL.lua_pushnumber(L, obj.time);
			return 1;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_time (IntPtr L)
		{
			
			CustomTrailRenderer obj = Funcs.GetObj(L, 1) as CustomTrailRenderer;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			
			// The Lua number is narrowed to Single, losing precision beyond float; a non-number
			// argument reads as 0.
			obj.time = (Single)LuaDLL.lua_tonumber(L, 2);
			
			return 0;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Clear (IntPtr L)
		{
			
			CustomTrailRenderer obj = Funcs.GetObj(L, 1) as CustomTrailRenderer;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			
			Boolean addNodeOnClear = false;
			
			// lua_toboolean treats only nil and false as false, so a missing argument clears
			// without adding a node while 0 counts as true.
			addNodeOnClear = LuaDLL.lua_toboolean(L, 2);
			
			obj.Clear( addNodeOnClear);
			return 0;
			
		}
		
		
		
		
		
		/// <summary>
		/// Static on the C# side, so no object is at argument 1 and the four numbers are read from
		/// 1 to 4; a script must use dot syntax, since colon syntax would shift every value by one.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetLodInfo (IntPtr L)
		{
			
			
			
			Single a = 0.0f;
			Single b = 0.0f;
			Single c = 0.0f;
			Single d = 0.0f;
			
			a = (Single)LuaDLL.lua_tonumber(L, 1);
			b = (Single)LuaDLL.lua_tonumber(L, 2);
			c = (Single)LuaDLL.lua_tonumber(L, 3);
			d = (Single)LuaDLL.lua_tonumber(L, 4);
			
			CustomTrailRenderer.SetLodInfo( a,  b,  c,  d);
			return 0;
			
		}
		
		
		
		
		
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetMinVertDist (IntPtr L)
		{
			
			CustomTrailRenderer obj = Funcs.GetObj(L, 1) as CustomTrailRenderer;
			if (obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			Single dist = 0.0f;
			
			// Argument 2 is narrowed to Single; a non-number reads as 0.
			dist = (Single)LuaDLL.lua_tonumber(L, 2);
			
			obj.SetMinVertDist( dist);
			return 0;
			
		}
		
		
		
		
		
		/// <summary>
		/// Same lookup as the Component binding's get_isnil: an address missing from objs, or an
		/// entry that compares equal to null, reports true.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil (IntPtr L)
		{
			
			IntPtr ud = LuaDLL.lua_touserdata(L, 1);
			CustomTrailRenderer obj = null;
			
			
			
			object o = null;
			if (objs.TryGetValue(ud.ToInt64(), out o)) {
				
				
				
				obj = (CustomTrailRenderer) o;
				LuaDLL.lua_pushboolean(L, obj == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}
			
			return 1;
			
		}
		
		
		/// <summary>
		/// Stack-balanced like the Component Register and likewise required before SetMtLink.
		/// </summary>
		public static void Register(IntPtr L) {
			LuaDLL.lua_newtable(L);
			
			
			 
			
			LuaDLL.lua_pushstdcallcfunction(L,get_time);
			LuaDLL.lua_setfield(L, -2, "get_time");
			
			LuaDLL.lua_pushstdcallcfunction(L,set_time);
			LuaDLL.lua_setfield(L, -2, "set_time");
			
			LuaDLL.lua_pushstdcallcfunction(L,Clear);
			LuaDLL.lua_setfield(L, -2, "Clear");
			
			LuaDLL.lua_pushstdcallcfunction(L,SetLodInfo);
			LuaDLL.lua_setfield(L, -2, "SetLodInfo");
			
			LuaDLL.lua_pushstdcallcfunction(L,SetMinVertDist);
			LuaDLL.lua_setfield(L, -2, "SetMinVertDist");
			
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			
			
			
			
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtCustomTrailRenderer");
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpCustomTrailRenderer");
			
			LuaDLL.lua_pop(L, 1);
			
		}
		
		public static void SetMtLink(IntPtr L)
		{
			
			LuaDLL.lua_getglobal(L, "mtCustomTrailRenderer");
			
			
			
			// The parent is the MonoBehaviour binding, so names missing from mtCustomTrailRenderer
			// resolve through mtpMonoBehaviour's __index.
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour"); 
		    LuaDLL.lua_setmetatable(L, -2);
		    
		    LuaDLL.lua_newtable(L);
		    LuaDLL.lua_pushstring(L, "CustomTrailRenderer");
		    LuaDLL.lua_setfield(L, -2, "name");
		    LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall (L , 3 , 0 , 0);
			
			LuaDLL.lua_setmetatable (L, -2);
			LuaDLL.lua_setglobal(L, "CustomTrailRenderer");
		    
			LuaDLL.lua_pop(L, 1);
			
		}
		
		
		
	}
	
}
