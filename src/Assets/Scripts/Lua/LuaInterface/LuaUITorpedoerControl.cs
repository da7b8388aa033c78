/*
 * Binds UITorpedoerControl to Lua as C callbacks, using the same pattern as the tooltip wrapper.
 * It covers Transform, ECComponentPlane, ECComponentPlayer and FollowTarget references, two bool
 * flags, and the SetAng, Disable and OnDisable calls. Each callback takes the control from stack
 * index 1 and any value from index 2. Register builds the method table and publishes it as
 * mtUITorpedoerControl, plus a proxy mtpUITorpedoerControl whose __index points at it. SetMtLink,
 * which must come afterwards, chains that table to mtpMonoBehaviour and creates the global
 * UITorpedoerControl class table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	 
    /// <summary>
    /// Holds no instance data; all binding happens through static callbacks, so constructing it
    /// changes nothing.
    /// </summary>
    public class LuaUITorpedoerControl
    {
		public LuaUITorpedoerControl()
        {
        }
		
        /// <summary>
        /// Shares the LuaStatic.objs dictionary by reference; get_isnil looks up userdata pointers
        /// in it.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_handle(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	// Funcs.GetObj may yield null or an object of another type; the as-cast turns both
        	// into null, so both raise the same "nullobj call" Lua error.
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.handle == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.handle, "Transform");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_handle(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The direct cast throws InvalidCastException if index 2 resolves to a
                // non-Transform object, so a wrong component type fails loudly rather than storing
                // null.
                obj.handle = (Transform)Funcs.GetObj(L, 2); //Transform	
            }
            else
            {
                obj.handle = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_HitRange(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.HitRange == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.HitRange, "Transform");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_HitRange(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                obj.HitRange = (Transform)Funcs.GetObj(L, 2); //Transform	
            }
            else
            {
                obj.HitRange = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_plane(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.plane == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.plane, "ECComponentPlane");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_plane(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // If index 2 holds an object that is not an ECComponentPlane, this cast throws
                // instead of assigning.
                obj.plane = (ECComponentPlane)Funcs.GetObj(L, 2); //ECComponentPlane	
            }
            else
            {
                obj.plane = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_Target(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.Target == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.Target, "ECComponentPlayer");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_Target(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // A nil at index 2 takes the else branch, so clearing Target never goes through
                // Funcs.GetObj.
                obj.Target = (ECComponentPlayer)Funcs.GetObj(L, 2); //ECComponentPlayer	
            }
            else
            {
                obj.Target = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_IsPressed(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            // Returns the flag as a real Lua boolean, so a false value tests falsy in Lua
            // conditionals.
            LuaDLL.lua_pushboolean(L, obj.IsPressed);

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_IsPressed(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            // With lua_toboolean, only nil and false store false; set_IsPressed(obj, 0) stores
            // true, because 0 is truthy in Lua.
            obj.IsPressed = LuaDLL.lua_toboolean(L, 2);
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isChangeAngle(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            // Like get_IsPressed, this pushes exactly one boolean, read directly from the field.
            LuaDLL.lua_pushboolean(L, obj.isChangeAngle);

            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_isChangeAngle(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            // A missing argument 2 is nil, so set_isChangeAngle(obj) with no value stores false.
            obj.isChangeAngle = LuaDLL.lua_toboolean(L, 2);
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_ft(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.ft == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.ft, "FollowTarget");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_ft(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The FollowTarget cast throws if index 2 resolves to some other type; nil takes
                // the clearing branch instead.
                obj.ft = (FollowTarget)Funcs.GetObj(L, 2); //FollowTarget	
            }
            else
            {
                obj.ft = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_torpedoIndicator(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.torpedoIndicator == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.torpedoIndicator, "Transform");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_torpedoIndicator(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // As with the other Transform setters, only nil or a Transform is accepted here
                // without an exception.
                obj.torpedoIndicator = (Transform)Funcs.GetObj(L, 2); //Transform	
            }
            else
            {
                obj.torpedoIndicator = null;
            }
            
            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_BomberRange(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            if (obj.BomberRange == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
        	else
        	{
                LuaStatic.addGameObject2Lua(L, obj.BomberRange, "Transform");
        	}
            return 1;
        }

        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int set_BomberRange(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;             
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
			
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Resolves index 2 and casts it to Transform; the else branch stores null when Lua
                // passes nil.
                obj.BomberRange = (Transform)Funcs.GetObj(L, 2); //Transform	
            }
            else
            {
                obj.BomberRange = null;
            }
            
            return 0;
        }
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int SetAng(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            float ang = 0;
			
			// The double from Lua is narrowed to float, so very small fractional parts can be
			// lost; 1.5 passes through exactly.
			ang = (float)LuaDLL.lua_tonumber(L, 2);
            obj.SetAng(ang);

            return 0;
        }
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int Disable(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            obj.Disable();

            return 0;
        }
		
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int OnDisable(IntPtr L)
        {
        	UITorpedoerControl obj = Funcs.GetObj(L, 1) as UITorpedoerControl;
        	if(obj == null)
        	{
        		LuaStatic.traceback(L, "nullobj call");
        		LuaDLL.lua_error(L);
        		return 1;
        	}
            obj.OnDisable();

            return 0;
        }
        [MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UITorpedoerControl obj = null;
            object ret = null;

            if (objs.TryGetValue(ptr.ToInt64(), out ret))
            {
                // This direct cast throws if the stored entry is non-null and of another type; a
                // null entry passes the cast and reports true.
                obj = (UITorpedoerControl)ret;
                LuaDLL.lua_pushboolean(L, obj == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

		
		
        public static void Register(IntPtr L)
        {
        	LuaDLL.lua_newtable(L);
        	LuaDLL.lua_pushstdcallcfunction(L, get_handle);
			LuaDLL.lua_setfield(L, -2, "get_handle");
        	LuaDLL.lua_pushstdcallcfunction(L, set_handle);
			LuaDLL.lua_setfield(L, -2, "set_handle");
        	LuaDLL.lua_pushstdcallcfunction(L, get_HitRange);
			LuaDLL.lua_setfield(L, -2, "get_HitRange");
        	LuaDLL.lua_pushstdcallcfunction(L, set_HitRange);
			LuaDLL.lua_setfield(L, -2, "set_HitRange");
        	LuaDLL.lua_pushstdcallcfunction(L, get_plane);
			LuaDLL.lua_setfield(L, -2, "get_plane");
        	LuaDLL.lua_pushstdcallcfunction(L, set_plane);
			LuaDLL.lua_setfield(L, -2, "set_plane");
        	LuaDLL.lua_pushstdcallcfunction(L, get_Target);
			LuaDLL.lua_setfield(L, -2, "get_Target");
        	LuaDLL.lua_pushstdcallcfunction(L, set_Target);
			LuaDLL.lua_setfield(L, -2, "set_Target");
        	LuaDLL.lua_pushstdcallcfunction(L, get_IsPressed);
			LuaDLL.lua_setfield(L, -2, "get_IsPressed");
        	LuaDLL.lua_pushstdcallcfunction(L, set_IsPressed);
			LuaDLL.lua_setfield(L, -2, "set_IsPressed");
        	LuaDLL.lua_pushstdcallcfunction(L, get_isChangeAngle);
			LuaDLL.lua_setfield(L, -2, "get_isChangeAngle");
        	LuaDLL.lua_pushstdcallcfunction(L, set_isChangeAngle);
			LuaDLL.lua_setfield(L, -2, "set_isChangeAngle");
        	LuaDLL.lua_pushstdcallcfunction(L, get_ft);
			LuaDLL.lua_setfield(L, -2, "get_ft");
        	LuaDLL.lua_pushstdcallcfunction(L, set_ft);
			LuaDLL.lua_setfield(L, -2, "set_ft");
        	LuaDLL.lua_pushstdcallcfunction(L, get_torpedoIndicator);
			LuaDLL.lua_setfield(L, -2, "get_torpedoIndicator");
        	LuaDLL.lua_pushstdcallcfunction(L, set_torpedoIndicator);
			LuaDLL.lua_setfield(L, -2, "set_torpedoIndicator");
        	LuaDLL.lua_pushstdcallcfunction(L, get_BomberRange);
			LuaDLL.lua_setfield(L, -2, "get_BomberRange");
        	LuaDLL.lua_pushstdcallcfunction(L, set_BomberRange);
			LuaDLL.lua_setfield(L, -2, "set_BomberRange");
        	LuaDLL.lua_pushstdcallcfunction(L, SetAng);
			LuaDLL.lua_setfield(L, -2, "SetAng");
        	LuaDLL.lua_pushstdcallcfunction(L, Disable);
			LuaDLL.lua_setfield(L, -2, "Disable");
        	LuaDLL.lua_pushstdcallcfunction(L, OnDisable);
			LuaDLL.lua_setfield(L, -2, "OnDisable");
        	LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
            LuaDLL.lua_setfield(L, -2, "unbind");

			// The duplicate is consumed by setglobal, so the original table is still at the top
			// for the __index step below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUITorpedoerControl");
			
		
			// Builds the proxy mtpUITorpedoerControl whose __index is the method table pushed by
			// pushvalue -2.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUITorpedoerControl");
			
			// Restores the stack by removing the method table.
			LuaDLL.lua_pop(L,1);
        }

        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUITorpedoerControl");
            LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
            LuaDLL.lua_setmetatable(L, -2);
			
			// The class table carries the name "UITorpedoerControl" and uses
			// LuaStatic.GameObjectGC as its __gc handler.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UITorpedoerControl");
			LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
            LuaDLL.lua_setfield(L, -2, "__gc");

			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// With the stack at method table, class table, new table, createcstable, the three
			// pushvalue -4 calls copy those tables in order as the arguments.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// No results are requested, so only the three tables remain; setmetatable then
			// attaches the newest table to the class table and pops it.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			
			// Stores the class table as the global UITorpedoerControl; the final pop then removes
			// mtUITorpedoerControl, which is still on the stack.
			LuaDLL.lua_setglobal(L, "UITorpedoerControl");
			
			LuaDLL.lua_pop(L,1);

        }
    }
}
