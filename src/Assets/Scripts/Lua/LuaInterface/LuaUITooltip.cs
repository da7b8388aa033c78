/*
 * Exposes the static API and the Camera, UILabel, UISprite, float and bool fields of UITooltip to
 * Lua as C callbacks that read the receiver from stack index 1 and the new value from index 2.
 * Register must run first: it builds the method table, stores it in the global mtUITooltip and
 * wraps it as the __index of mtpUITooltip. SetMtLink then reads mtUITooltip back, chains it to
 * mtpMonoBehaviour and publishes the global UITooltip table. Objects cross the boundary through
 * Funcs.GetObj and LuaStatic.addGameObject2Lua, and the shared LuaStatic.objs map backs the nil
 * check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	 
    /// <summary>
    /// Has no instance state; Lua calls only its static members, so the empty constructor is never
    /// needed for binding.
    /// </summary>
    public class LuaUITooltip
    {
		public LuaUITooltip()
        {
        }
		
        /// <summary>
        /// Points at the same dictionary instance as LuaStatic.objs, so entries added or removed
        /// there show up here at once.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_uiCamera(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            // Both branches push exactly one value, which keeps the declared return count of 1
            // true even when the field is unset.
            if (obj.uiCamera == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.uiCamera, "Camera");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_uiCamera(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The direct cast throws InvalidCastException if index 2 maps to a non-Camera
                // object; a Lua nil takes the else branch instead.
                obj.uiCamera = (Camera)Funcs.GetObj(L, 2); //Camera	
            }
            else
            {
                obj.uiCamera = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_text(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.text == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.text, "UILabel");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_text(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.text = (UILabel)Funcs.GetObj(L, 2); //UILabel	
            }
            else
            {
                obj.text = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_background(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.background == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.background, "UISprite");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_background(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.background = (UISprite)Funcs.GetObj(L, 2); //UISprite	
            }
            else
            {
                obj.background = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_appearSpeed(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            // The float field is widened to a Lua number, so 0.5f reads back as 0.5.
            LuaDLL.lua_pushnumber(L, obj.appearSpeed);

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_appearSpeed(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            // Per the Lua C API, lua_tonumber returns 0 for a value that is not convertible, so
            // set_appearSpeed(obj, "fast") stores 0f.
            obj.appearSpeed = (float)LuaDLL.lua_tonumber(L, 2);
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_scalingTransitions(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            LuaDLL.lua_pushboolean(L, obj.scalingTransitions);

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_scalingTransitions(IntPtr L)
        {
        	UITooltip obj = Funcs.GetObj(L, 1) as UITooltip;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            // Lua truthiness applies: only nil and false store false, while 0 or an empty string
            // store true.
            obj.scalingTransitions = LuaDLL.lua_toboolean(L, 2);
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isVisible(IntPtr L)
        {
                LuaDLL.lua_pushboolean(L, UITooltip.isVisible);

            return 1;
        }
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int ShowText(IntPtr L)
        {
			string text = null;
			
			text = LuaDLL.lua_tostring(L, 1);
            UITooltip.ShowText(text);

            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UITooltip obj = null;
            object ret = null;

            if (objs.TryGetValue(ptr.ToInt64(), out ret))
            {
                obj = (UITooltip)ret;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

		
		
        /// <summary>
        /// Each setfield uses index -2 because the new function sits at -1 above the method table;
        /// the table stays on the stack until the final pop.
        /// </summary>
        public static void Register(IntPtr L)
        {
        	LuaDLL.lua_newtable(L);
        	LuaDLL.lua_pushstdcallcfunction(L, get_uiCamera);
			LuaDLL.lua_setfield(L, -2, "get_uiCamera");
        	LuaDLL.lua_pushstdcallcfunction(L, set_uiCamera);
			LuaDLL.lua_setfield(L, -2, "set_uiCamera");
        	LuaDLL.lua_pushstdcallcfunction(L, get_text);
			LuaDLL.lua_setfield(L, -2, "get_text");
        	LuaDLL.lua_pushstdcallcfunction(L, set_text);
			LuaDLL.lua_setfield(L, -2, "set_text");
        	LuaDLL.lua_pushstdcallcfunction(L, get_background);
			LuaDLL.lua_setfield(L, -2, "get_background");
        	LuaDLL.lua_pushstdcallcfunction(L, set_background);
			LuaDLL.lua_setfield(L, -2, "set_background");
        	LuaDLL.lua_pushstdcallcfunction(L, get_appearSpeed);
			LuaDLL.lua_setfield(L, -2, "get_appearSpeed");
        	LuaDLL.lua_pushstdcallcfunction(L, set_appearSpeed);
			LuaDLL.lua_setfield(L, -2, "set_appearSpeed");
        	LuaDLL.lua_pushstdcallcfunction(L, get_scalingTransitions);
			LuaDLL.lua_setfield(L, -2, "get_scalingTransitions");
        	LuaDLL.lua_pushstdcallcfunction(L, set_scalingTransitions);
			LuaDLL.lua_setfield(L, -2, "set_scalingTransitions");
        	LuaDLL.lua_pushstdcallcfunction(L, get_isVisible);
			LuaDLL.lua_setfield(L, -2, "get_isVisible");
        	LuaDLL.lua_pushstdcallcfunction(L, ShowText);
			LuaDLL.lua_setfield(L, -2, "ShowText");
        	LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

			// The copy is consumed by setglobal, which leaves the method table at the top for the
			// proxy step that follows.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUITooltip");
			
		
			LuaDLL.lua_newtable(L);
			// The proxy table mtpUITooltip resolves missing keys through __index to the method
			// table, so these callbacks become reachable as methods.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUITooltip");
			
			// Pops the method table and leaves the Lua stack as it was on entry.
			LuaDLL.lua_pop(L,1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUITooltip");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
			
			// The new table becomes the global UITooltip, named "UITooltip" and given
			// LuaStatic.GameObjectGC as its __gc handler.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UITooltip");
			LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack at this point is method table, class table, new table, createcstable; each
			// pushvalue -4 copies one of the first three, so the call receives (method table,
			// class table, new table).
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The call takes 3 arguments and keeps no results, so afterwards the stack holds the
			// method table, the class table and the new table.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Makes the third table the metatable of the class table at -2, and pops it.
			LuaDLL.lua_setmetatable(L, -2);
			
			// Publishes the class table and leaves only mtUITooltip, which the final pop removes.
			LuaDLL.lua_setglobal(L, "UITooltip");
			
			LuaDLL.lua_pop(L,1);

        }
    }
}
