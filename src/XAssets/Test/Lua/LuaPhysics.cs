/*
 * Gives Lua a Physics table whose one query, RayCastByVec, runs Physics.Raycast and returns the
 * hit as a Lua table. Register builds the method table and the mtPhysics and mtpPhysics globals.
 * SetMtLink, run afterwards, reads mtPhysics back and publishes the global Physics table through
 * createcstable, without chaining it to any parent metatable.
 */
namespace LuaInterface
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class LuaPhysics
	{
		public LuaPhysics() {}
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;


		public static void Register(System.IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushstdcallcfunction(L, RayCastByVec);
			LuaDLL.lua_setfield(L, -2, "RayCastByVec");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtPhysics");
		    
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
		    
			LuaDLL.lua_setglobal(L, "mtpPhysics");
		    
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(System.IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtPhysics");
		    
			LuaDLL.lua_newtable(L);
			
			LuaDLL.lua_pushstring(L, "Physics");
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
			
			LuaDLL.lua_setglobal(L, "Physics");
			
			LuaDLL.lua_pop(L, 1);
		}
	    


		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int RayCastByVec(System.IntPtr L)
		{
			try
			{
				int top = LuaDLL.lua_gettop(L);
				// Arguments are origin, direction, maximum distance and layer mask; the mask is a
				// bit set, so 256 (1 << 8) tests only layer 8.
				if(top < 4)
				{
					LuaStatic.traceback(L, "RayCastByVec must be >= 4 params");
					LuaDLL.lua_error(L);
					return 1;
				}

				Vector3 param1 = LuaStatic.ReadVector3FromLua(L, 1);
				Vector3 param2 = LuaStatic.ReadVector3FromLua(L, 2);
				float param3 = LuaDLL.lua_tofloat(L, 3);
				int param4 = LuaDLL.lua_tointeger(L, 4);

				RaycastHit hit;
				// On a hit the caller gets two values: true, and a table of the hit's barycentric
				// coordinate, collider, distance, normal and point. On a miss it gets none, so the
				// first result reads as nil.
				if(Physics.Raycast(param1, param2, out hit, param3, param4))
				{
					LuaDLL.lua_pushboolean(L, true);
					LuaDLL.lua_newtable(L);
					LuaStatic.WriteVector3ToLua(L, hit.barycentricCoordinate);
					LuaDLL.lua_setfield(L, -2, "barycentricCoordinate");
					LuaStatic.addGameObject2Lua(L, hit.collider, "Collider");
					LuaDLL.lua_setfield(L, -2, "collider");
					LuaDLL.lua_pushnumber(L, hit.distance);
					LuaDLL.lua_setfield(L, -2, "distance");
					LuaStatic.WriteVector3ToLua(L, hit.normal);
					LuaDLL.lua_setfield(L, -2, "normal");
					LuaStatic.WriteVector3ToLua(L, hit.point);
					LuaDLL.lua_setfield(L, -2, "point");
					return 2;
				}
				return 0;
			}
			catch(System.Exception e)
			{
				// An exception becomes a traceback message and is raised as a Lua error by the
				// lua_error after the catch.
				LuaStatic.traceback(L, e.ToString ());
			}
			LuaDLL.lua_error(L);
			return 1;
		}
	}
}
