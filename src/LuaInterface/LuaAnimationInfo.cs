/*
 * Exposes the read-only UnityEngine.AnimationInfo struct to Lua through a clip getter and a weight
 * getter. Register publishes their method table as mtAnimationInfo and mtpAnimationInfo. SetMtLink
 * then chains that table to mtpValueType and creates the global AnimationInfo class table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

namespace LuaInterface{
	public class LuaAnimationInfo
	{
		public LuaAnimationInfo()
		{            
		}
        
        public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;        
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_clip(IntPtr L)
        {	
            // The cast unboxes a struct, so slot 1 must hold a boxed AnimationInfo; these getters
            // skip the null check and error path the class wrappers use.
            AnimationInfo o = (AnimationInfo)Funcs.GetObj(L,1);
            // A null clip goes out with an empty type name; otherwise it is tagged
            // "AnimationClip".
            if (o.clip == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, o.clip, "AnimationClip");
            }
            return 1;		
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_weight(IntPtr L)
        {	
            // Pushes the weight as a Lua number, one result.
            AnimationInfo o = (AnimationInfo)Funcs.GetObj(L,1);            
            LuaDLL.lua_pushnumber(L, o.weight);
            return 1;		
        }

        /// <summary>
        /// Registers only the two getters and unbind, since nothing can be set from Lua.
        /// </summary>
        public static void Register(IntPtr L)
        {
            LuaDLL.lua_newtable(L);			
            LuaDLL.lua_pushstdcallcfunction(L, get_clip);
            LuaDLL.lua_setfield(L, -2, "get_clip");
            LuaDLL.lua_pushstdcallcfunction(L, get_weight);
            LuaDLL.lua_setfield(L, -2, "get_weight");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind"); 
            LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L,  "mtAnimationInfo");

            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L,  "mtpAnimationInfo");


			LuaDLL.lua_pop(L, 1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtAnimationInfo");
            // Makes mtpValueType the method table's metatable, so names missing here fall back to
            // the value-type callbacks.
            LuaDLL.lua_getglobal(L, "mtpValueType");
            LuaDLL.lua_setmetatable(L, -2);

            LuaDLL.lua_newtable(L);            
            LuaDLL.lua_pushstring(L, "AnimationInfo");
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
            LuaDLL.lua_setglobal(L, "AnimationInfo");


            LuaDLL.lua_pop(L, 1);
        }
	}
}
