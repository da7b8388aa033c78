/*
 * Exposes the fields and static members of UIToggle to Lua as C functions, each reading its target
 * from the Lua stack and then pushing or storing one value. Instance accessors take the toggle as
 * argument 1 and, for setters, the new value as argument 2; the static list and current accessors
 * read no receiver. Register builds a method table and publishes it as two globals. SetMtLink
 * needs Register and the global mtpUIWidgetContainer to exist first; it chains the method table to
 * that container table and creates the global UIToggle table. Objects cross the boundary through
 * Funcs.GetObj and LuaStatic.addGameObject2Lua, with a metatable name chosen for each value.
 */
using System;
using LuaInterface;
using UnityEngine;    using System.Collections.Generic;

namespace LuaInterface
{

    /// <summary>
    /// Every member is static; Lua reaches these functions through the tables built in Register.
    /// </summary>
    public  class LuaUIToggle
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs, so entries added or removed
        /// there are visible here; get_isnil looks up wrapped objects in it by userdata address as
        /// a long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;        
        #region generate code
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_value(IntPtr L)
	{
            // Argument 1 is the toggle; the as cast turns an object of any other type into null,
            // so a wrong receiver takes the same error path as a missing one.
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                // Reports the failed call through LuaStatic.traceback, then lua_error raises a Lua
                // error, so the getter's normal result is not pushed.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// Each getter pushes exactly one value and returns 1, the number of results Lua takes
			// from the stack.
			LuaDLL.lua_pushboolean(L, o.value);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_value(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// lua_toboolean follows Lua truthiness: only nil and false give false, so 0 sets the
			// value to true and a missing argument sets it to false. Setters push nothing and
			// return 0.
			o.value = LuaDLL.lua_toboolean(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_isChecked(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaDLL.lua_pushboolean(L, o.isChecked);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_isChecked(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			o.isChecked = LuaDLL.lua_toboolean(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_list(IntPtr L)
	{
			// order is the 1-based Lua array index of the next element.
			int order = 0;
			// The result table stays below everything pushed in the loop, so it is always
			// reachable at -3 when lua_settable runs.
			LuaDLL.lua_newtable(L);
			foreach (UIToggle p_ in UIToggle.list)
			{
			    // Null entries are still pushed, with an empty metatable name, and still take a
			    // slot, so the indices line up with positions in UIToggle.list.
			    if(p_==null)
                        LuaStatic.addGameObject2Lua(L, null, string.Empty);
                    else
                    {
                        LuaStatic.addGameObject2Lua(L, p_,"UIToggle");
                    }
                    order++;
                    // The value is pushed first and the key after it; lua_insert moves the key
                    // below the value, giving table, key, value. lua_settable at -3 then stores
                    // table[key] = value and pops both. With two toggles the result is {[1]=first,
                    // [2]=second}.
                    LuaDLL.lua_pushnumber(L,order);
			     LuaDLL.lua_insert(L,-2);
			    LuaDLL.lua_settable( L, -3 );    
			    
			}
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_list(IntPtr L)
	{
            	// The previous list is replaced, not merged, even when the Lua table is empty.
            	UIToggle.list = new BetterList<UIToggle>();
                // The table is argument 1 and must also be the top of the stack, because
                // lua_gettable below addresses it as -2 after each key is pushed.
                int count = LuaDLL.lua_objlen(L, 1);
                for (int i = 0; i < count; i++)
                {
                    UIToggle v;
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
                    // Nil slots become null entries, so the list length equals the count from
                    // lua_objlen. The explicit cast throws InvalidCastException for a wrapped
                    // object that is not a UIToggle.
                    if (!LuaDLL.lua_isnil(L, -1))
                    {
                        v = (UIToggle)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        v = null;
                    }
                    // Popping the fetched value restores the stack, so -2 refers to the table
                    // again on the next pass.
                    LuaDLL.lua_pop(L, 1);
                    UIToggle.list.Add(v);
                }
                
                return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_current(IntPtr L)
	{
			// current is static, so no receiver is read; when it is null, null is pushed with an
			// empty metatable name.
			if(UIToggle.current==null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
            {
                LuaStatic.addGameObject2Lua(L, UIToggle.current,"UIToggle");
            }
	
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_current(IntPtr L)
	{
		// With no receiver, argument 1 is the new value; nil clears current.
		if (!LuaDLL.lua_isnil(L, 1))
                {
                    UIToggle.current = (UIToggle)Funcs.GetObj(L, 1);
                }
                else
                {
                    UIToggle.current = null;
                }
                return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_group(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaDLL.lua_pushinteger(L, o.group);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_group(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// lua_tointeger gives 0 for a value that is neither a number nor a numeric string, so
			// a bad argument puts the toggle in group 0.
			o.group = LuaDLL.lua_tointeger(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_activeSprite(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			if(o.activeSprite==null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
            {
                // The sprite is always wrapped with the UIWidget metatable name, whatever subclass
                // it is at runtime.
                LuaStatic.addGameObject2Lua(L, o.activeSprite,"UIWidget");
            }
	
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_activeSprite(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

		if (!LuaDLL.lua_isnil(L, 2))
                {
                    // The explicit cast throws InvalidCastException when argument 2 wraps
                    // something that is not a UIWidget, and nothing is stored.
                    o.activeSprite = (UIWidget)Funcs.GetObj(L, 2);
                }
                else
                {
                    o.activeSprite = null;
                }
                return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_activeAnimation(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			if(o.activeAnimation==null)
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            else
            {
                LuaStatic.addGameObject2Lua(L, o.activeAnimation,"Animation");
            }
	
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_activeAnimation(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

		if (!LuaDLL.lua_isnil(L, 2))
                {
                    o.activeAnimation = (Animation)Funcs.GetObj(L, 2);
                }
                else
                {
                    o.activeAnimation = null;
                }
                return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_startsActive(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaDLL.lua_pushboolean(L, o.startsActive);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_startsActive(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			o.startsActive = LuaDLL.lua_toboolean(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_instantTween(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaDLL.lua_pushboolean(L, o.instantTween);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_instantTween(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			o.instantTween = LuaDLL.lua_toboolean(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_optionCanBeNone(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			LuaDLL.lua_pushboolean(L, o.optionCanBeNone);
        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_optionCanBeNone(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			o.optionCanBeNone = LuaDLL.lua_toboolean(L, 2);
			return 0;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int get_onChange(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

			// Uses the same array-building sequence as get_list, over this toggle's onChange list.
			// The order of the delegates is kept, and null entries keep their slot.
			int order = 0;
			LuaDLL.lua_newtable(L);
			
            foreach (EventDelegate p_ in o.onChange)
            {
                if(p_==null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                {
                    LuaStatic.addGameObject2Lua(L, p_,"EventDelegate");
                }
                order++;
                LuaDLL.lua_pushnumber(L,order);
                LuaDLL.lua_insert(L,-2);
                LuaDLL.lua_settable( L, -3 );    
                
            }

        return 1;
	}
	
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static int set_onChange(IntPtr L)
	{
            UIToggle o = Funcs.GetObj(L, 1) as UIToggle;
         

            if (o == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }

            	// The delegate list is replaced before reading, so any handlers already on the
            	// toggle are dropped, and an empty table leaves it with an empty list.
            	o.onChange = new List<EventDelegate>();

                // Argument 2 is the table and must be the top of the stack, which means exactly
                // two arguments, because the loop addresses it as -2 after pushing each key.
                int count = LuaDLL.lua_objlen(L, 2);
                for (int i = 0; i < count; i++)
                {
                    EventDelegate v;
                    LuaDLL.lua_pushinteger(L, i + 1);
                    LuaDLL.lua_gettable(L, -2);
                    if (!LuaDLL.lua_isnil(L, -1))
                    {
                        v = (EventDelegate)Funcs.GetObj(L, -1);
                    }
                    else
                    {
                        v = null;
                    }
                    LuaDLL.lua_pop(L, 1);
                    o.onChange.Add(v);
                }
                
                return 0;
	}
	
		 [MonoPInvokeCallback(typeof(lua_CFunction))]
 	 public static int GetActiveToggle(IntPtr L)
 	{
            // group comes from argument 1; a value that is not a number gives 0.
            int group = 0;

            group = LuaDLL.lua_tointeger(L, 1);
            	
                UIToggle o = UIToggle.GetActiveToggle(group);
                   // meta defaults to the runtime type name of the toggle that was found.
                   string meta = o!=null?o.GetType().Name:string.Empty;
                // An optional argument 2 overrides the metatable name. lua_isstring is also true
                // for numbers, which lua_tostring converts to their string form.
                if (LuaDLL.lua_isstring(L, 2))
                {
                    meta = LuaDLL.lua_tostring(L, 2);
                }
                // When no toggle is active in the group, null is pushed with an empty name,
                // whatever argument 2 was.
                if (o == null)
                    LuaStatic.addGameObject2Lua(L, null, string.Empty);
                else
                {
                    LuaStatic.addGameObject2Lua(L, o, meta);
                }
                return 1;
        }
        
        [MonoPInvokeCallback(typeof(lua_CFunction))]
 	public static int get_isnil(IntPtr L)
 	{
		// Argument 1 is read as userdata; its address is the key into objs.
		IntPtr p = LuaDLL.lua_touserdata(L, 1);
		
		 UIToggle ret=null;
            object target;

            // A missing key counts as nil, so a userdata whose entry was removed reports true. A
            // stored object that is not a UIToggle makes the cast throw.
            if (objs.TryGetValue(p.ToInt64(), out target))
            {    ret=(UIToggle)target;
                LuaDLL.lua_pushboolean(L, ret==null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }
        

        public static void Register(IntPtr L)
        {
            // Starts the method table. Each push and setfield pair below stores one function under
            // its name and leaves only the table on the stack.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, get_value);
			LuaDLL.lua_setfield(L, -2, "get_value");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_value);
			LuaDLL.lua_setfield(L, -2, "set_value");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_isChecked);
			LuaDLL.lua_setfield(L, -2, "get_isChecked");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_isChecked);
			LuaDLL.lua_setfield(L, -2, "set_isChecked");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_list);
			LuaDLL.lua_setfield(L, -2, "get_list");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_list);
			LuaDLL.lua_setfield(L, -2, "set_list");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_current);
			LuaDLL.lua_setfield(L, -2, "get_current");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_current);
			LuaDLL.lua_setfield(L, -2, "set_current");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_group);
			LuaDLL.lua_setfield(L, -2, "get_group");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_group);
			LuaDLL.lua_setfield(L, -2, "set_group");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_activeSprite);
			LuaDLL.lua_setfield(L, -2, "get_activeSprite");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_activeSprite);
			LuaDLL.lua_setfield(L, -2, "set_activeSprite");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_activeAnimation);
			LuaDLL.lua_setfield(L, -2, "get_activeAnimation");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_activeAnimation);
			LuaDLL.lua_setfield(L, -2, "set_activeAnimation");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_startsActive);
			LuaDLL.lua_setfield(L, -2, "get_startsActive");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_startsActive);
			LuaDLL.lua_setfield(L, -2, "set_startsActive");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_instantTween);
			LuaDLL.lua_setfield(L, -2, "get_instantTween");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_instantTween);
			LuaDLL.lua_setfield(L, -2, "set_instantTween");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_optionCanBeNone);
			LuaDLL.lua_setfield(L, -2, "get_optionCanBeNone");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_optionCanBeNone);
			LuaDLL.lua_setfield(L, -2, "set_optionCanBeNone");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_onChange);
			LuaDLL.lua_setfield(L, -2, "get_onChange");
			
			LuaDLL.lua_pushstdcallcfunction(L, set_onChange);
			LuaDLL.lua_setfield(L, -2, "set_onChange");
			
			LuaDLL.lua_pushstdcallcfunction(L, GetActiveToggle);
			LuaDLL.lua_setfield(L, -2, "GetActiveToggle");
			
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");	
	
			// unbind is mapped to LuaStatic.removeGameObjectFrameCache, not to a member of this
			// class.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");

			// Trace with method table M on top: pushvalue gives M M, and setglobal stores
			// mtUIToggle = M, leaving M. newtable gives M P, pushvalue and setfield set P.__index
			// = M, and setglobal stores mtpUIToggle = P. The final pop leaves the stack as it was
			// on entry.
			LuaDLL.lua_pushvalue(L, -1);	
			LuaDLL.lua_setglobal(L, "mtUIToggle");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIToggle");
			LuaDLL.lua_pop(L,1);
		}
			
		/// <summary>
		/// Reads mtUIToggle, so it must run after Register. Once it has run, lookups missing from
		/// mtUIToggle go through mtpUIWidgetContainer's __index.
		/// </summary>
		public static void SetMtLink(IntPtr L)
        {
      		LuaDLL.lua_getglobal(L, "mtUIToggle");
      		LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
      		// Pops mtpUIWidgetContainer and installs it as mtUIToggle's metatable, leaving
      		// mtUIToggle on the stack; if that global is nil, the method table gets no metatable.
      		LuaDLL.lua_setmetatable(L, -2);
			// New table T receives name = "UIToggle" and __gc = LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIToggle");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
	                LuaDLL.lua_getglobal(L, "createcstable");
                	// With the stack M T U f, each pushvalue(-4) copies the value four slots down,
                	// which after each push is the next of M, T and U. createcstable is therefore
                	// called as f(M, T, U) with no results.
                	LuaDLL.lua_pushvalue(L, -4);
		            LuaDLL.lua_pushvalue(L, -4);
               		LuaDLL.lua_pushvalue(L, -4);
               		LuaDLL.lua_pcall(L, 3, 0, 0);
        	    // The stack is back to M T U. This pops U and makes it T's metatable, then T
        	    // becomes the global UIToggle, and the final pop removes M, leaving the stack
        	    // balanced.
        	    LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIToggle");
			LuaDLL.lua_pop(L, 1);
        }
        #endregion
    }
}
