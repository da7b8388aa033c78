/*
 * Exposes a Unity Behaviour's enabled flag and a liveness check to Lua as native callbacks.
 * Register builds a method table, publishes it as the global mtBehaviour and wraps it as the
 * __index of the global mtpBehaviour. SetMtLink must run afterwards because it reads mtBehaviour
 * back, sets mtpComponent as that table's metatable so names missing here resolve through it, and
 * publishes the static table Behaviour. get_isnil finds its object in the shared objs map by
 * userdata address.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
 	public class LuaBehaviour
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_enabled(IntPtr L)
		{		
			// as yields null both when argument 1 resolves to no object and when it is not a
			// Behaviour, so either case raises a Lua error carrying a traceback.
			Behaviour obj = Funcs.GetObj(L, 1) as Behaviour;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			LuaDLL.lua_pushboolean(L, obj.enabled);
			return 1;
		} 
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_enabled(IntPtr L)
		{		
			Behaviour obj = Funcs.GetObj(L, 1) as Behaviour;
			if(obj == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			//progress
			obj.enabled = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			Behaviour ub = null;
			object val = null; 
			// An address absent from objs reads as nil; a present one is compared with Unity's
			// overloaded ==, so a destroyed Behaviour still in the map also reads as nil.
			if (objs.TryGetValue(ptr.ToInt64(), out val))
			{
				ub = (Behaviour)val;
				LuaDLL.lua_pushboolean(L,ub == null);
			}else
			{
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}
					
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
 			
			LuaDLL.lua_pushstdcallcfunction(L, get_enabled);
			LuaDLL.lua_setfield(L, -2, "get_enabled");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_enabled);
			LuaDLL.lua_setfield(L, -2, "set_enabled");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// lua_setglobal consumes the copy, leaving the method table on the stack for the
			// __index wrapper below; the final pop removes it so the stack ends as it began.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtBehaviour");			
			
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");	        				            
			LuaDLL.lua_setglobal(L, "mtpBehaviour");
			LuaDLL.lua_pop(L, 1);
		}
		
		public static void SetMtLink(IntPtr L)
		{
			// establish inherite and resue relation
            //move all field to derived class from static dll
            LuaDLL.lua_getglobal(L, "mtBehaviour"); //class             
            // If mtpComponent is unset this pushes nil, and the following setmetatable then leaves
            // mtBehaviour with no metatable.
            LuaDLL.lua_getglobal(L, "mtpComponent");  //parent mt table
            LuaDLL.lua_setmetatable(L, -2);                                         
            LuaDLL.lua_newtable(L);//mt
            LuaDLL.lua_pushstring(L, "Behaviour");
            LuaDLL.lua_setfield(L, -2, "name");     
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");  
            LuaDLL.lua_newtable(L);   // create static table

		    LuaDLL.lua_getglobal(L, "createcstable");
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pushvalue(L, -4);
		    LuaDLL.lua_pcall(L, 3, 0, 0);

            LuaDLL.lua_setmetatable(L, -2);                               
            LuaDLL.lua_setglobal(L, "Behaviour");
            LuaDLL.lua_pop(L, 1);
		}
	}
}
