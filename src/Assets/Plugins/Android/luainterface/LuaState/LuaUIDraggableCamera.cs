/*
 * Exposes the fields and methods of a UIDraggableCamera component to Lua as static C callbacks.
 * Each callback takes its receiver from stack slot 1 through Funcs.GetObj and any argument from
 * slot 2, and pushes any result back onto the stack. If the receiver is missing or is not a
 * UIDraggableCamera, the callback logs a traceback and raises a Lua error. Register puts these
 * callbacks into a method table and publishes it as the globals mtUIDraggableCamera and
 * mtpUIDraggableCamera. SetMtLink must run after Register and after mtpMonoBehaviour exists,
 * because it chains failed lookups to the MonoBehaviour table and creates the global
 * UIDraggableCamera table.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;
using LuaInterface;

namespace LuaInterface
{
    public class LuaUIDraggableCamera
    {
        /// <summary>
        /// This refers to the same dictionary instance as LuaStatic.objs, not a copy. Its keys are
        /// userdata addresses stored as long, and get_isnil reads it directly.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;
        
 	    /// <summary>
 	    /// Getters return 1, the count of values pushed for Lua, and setters return 0. The null
 	    /// check turns a call on a destroyed or wrongly typed object into a Lua error with a
 	    /// traceback, rather than a C# NullReferenceException.
 	    /// </summary>
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_currentMomentum(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector2ToLua(L, arg0.currentMomentum);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_currentMomentum(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The default value is overwritten at once by the Vector2 read from slot 2.
			Vector2 arg1 = default(Vector2);
			arg1 = (Vector2)LuaStatic.ReadVector2FromLua(L, 2);
			arg0.currentMomentum = arg1;
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_rootForBounds(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// Unity's overloaded == also treats a destroyed Transform as null, so a destroyed root
			// reaches Lua as null with an empty type name instead of as a stale object.
			if (arg0.rootForBounds == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, arg0.rootForBounds, "Transform");
			}
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_rootForBounds(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// A nil in slot 2 clears the field. Any other value is cast directly instead of with
			// as, so it must be a Transform.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				arg0.rootForBounds = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			}
			else
			{
				arg0.rootForBounds = null;
			}
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_scale(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.WriteVector2ToLua(L, arg0.scale);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_scale(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			Vector2 arg1 = default(Vector2);
			arg1 = (Vector2)LuaStatic.ReadVector2FromLua(L, 2);
			arg0.scale = arg1;
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_scrollWheelFactor(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, arg0.scrollWheelFactor);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_scrollWheelFactor(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber yields a double, which is narrowed to float here. A value that Lua
			// cannot turn into a number arrives as 0.
			arg0.scrollWheelFactor = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_dragEffect(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The enum crosses to Lua as its integer value. The setter casts that integer back
			// without a range check, so Lua must use the enum's underlying numbers.
			LuaDLL.lua_pushinteger(L, (int)arg0.dragEffect);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_dragEffect(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			arg0.dragEffect = (UIDragObject.DragEffect)LuaDLL.lua_tointeger(L, 2);
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_smoothDragStart(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, arg0.smoothDragStart);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_smoothDragStart(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// This uses Lua truthiness: only nil and false give false, so passing 0 from Lua sets
			// the field to true.
			arg0.smoothDragStart = LuaDLL.lua_toboolean(L, 2);
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_momentumAmount(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, arg0.momentumAmount);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_momentumAmount(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The value is narrowed from double to float in the same way as scrollWheelFactor.
			arg0.momentumAmount = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
        }

	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int ConstrainToBounds(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The boolean from slot 2 is passed straight to the component, and its bool result is
			// pushed as the single return value.
			bool arg1 = false;
			arg1 = LuaDLL.lua_toboolean(L, 2);
			bool ret = arg0.ConstrainToBounds(arg1);
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Press(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			bool arg1 = false;
			// Slot 2 follows Lua truthiness, so a missing argument (nil) acts as false.
			arg1 = LuaDLL.lua_toboolean(L, 2);
			arg0.Press(arg1);
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Drag(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Vector2 is read into arg2 and then copied to arg1, which is what the component
			// receives.
			Vector2 arg1 = default(Vector2);
			Vector2 arg2 = default(Vector2);
			arg2 = (Vector2)LuaStatic.ReadVector2FromLua(L, 2);
			arg1 = arg2;
			arg0.Drag(arg1);
			return 0;
        }
        
 	    [MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int Scroll(IntPtr L)
		{
			UIDraggableCamera arg0 = Funcs.GetObj(L, 1) as UIDraggableCamera;
			if (arg0 == null)
			{
				LuaStatic.traceback( L, "nullobj call" );
				LuaDLL.lua_error(L);
				return 1;
			}
			// The scroll amount is narrowed from double to float, and a missing argument reads as
			// 0.
			float arg1 = 0;
			arg1 = (float)LuaDLL.lua_tonumber(L, 2);
			arg0.Scroll((float)arg1);
			return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // Unlike the other callbacks, this one does not use Funcs.GetObj and never raises an
            // error. It looks up the raw userdata address in objs instead.
            IntPtr udata = LuaDLL.lua_touserdata(L, 1);
            UIDraggableCamera arg0 = null;
            object o = null;
            if (objs.TryGetValue(udata.ToInt64(), out o))
            {
                arg0 = (UIDraggableCamera)(o);
                // The lookup found an entry, but Unity's == still reports true for a component
                // that has been destroyed since it was registered.
                LuaDLL.lua_pushboolean(L, arg0 == null);
            }
            else
            {
                // A userdata that is not in objs also counts as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

		/// <summary>
		/// Builds a table of 20 entries: the getter and setter pairs, the four methods, get_isnil,
		/// and unbind. Each setfield at -2 stores the function just pushed into the table and pops
		/// it, so the table stays on top of the stack.
		/// </summary>
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_currentMomentum);
			LuaDLL.lua_setfield(L, -2, "get_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, set_currentMomentum);
			LuaDLL.lua_setfield(L, -2, "set_currentMomentum");
			LuaDLL.lua_pushstdcallcfunction(L, get_rootForBounds);
			LuaDLL.lua_setfield(L, -2, "get_rootForBounds");
			LuaDLL.lua_pushstdcallcfunction(L, set_rootForBounds);
			LuaDLL.lua_setfield(L, -2, "set_rootForBounds");
			LuaDLL.lua_pushstdcallcfunction(L, get_scale);
			LuaDLL.lua_setfield(L, -2, "get_scale");
			LuaDLL.lua_pushstdcallcfunction(L, set_scale);
			LuaDLL.lua_setfield(L, -2, "set_scale");
			LuaDLL.lua_pushstdcallcfunction(L, get_scrollWheelFactor);
			LuaDLL.lua_setfield(L, -2, "get_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, set_scrollWheelFactor);
			LuaDLL.lua_setfield(L, -2, "set_scrollWheelFactor");
			LuaDLL.lua_pushstdcallcfunction(L, get_dragEffect);
			LuaDLL.lua_setfield(L, -2, "get_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, set_dragEffect);
			LuaDLL.lua_setfield(L, -2, "set_dragEffect");
			LuaDLL.lua_pushstdcallcfunction(L, get_smoothDragStart);
			LuaDLL.lua_setfield(L, -2, "get_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, set_smoothDragStart);
			LuaDLL.lua_setfield(L, -2, "set_smoothDragStart");
			LuaDLL.lua_pushstdcallcfunction(L, get_momentumAmount);
			LuaDLL.lua_setfield(L, -2, "get_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, set_momentumAmount);
			LuaDLL.lua_setfield(L, -2, "set_momentumAmount");
			LuaDLL.lua_pushstdcallcfunction(L, ConstrainToBounds);
			LuaDLL.lua_setfield(L, -2, "ConstrainToBounds");
			LuaDLL.lua_pushstdcallcfunction(L, Press);
			LuaDLL.lua_setfield(L, -2, "Press");
			LuaDLL.lua_pushstdcallcfunction(L, Drag);
			LuaDLL.lua_setfield(L, -2, "Drag");
			LuaDLL.lua_pushstdcallcfunction(L, Scroll);
			LuaDLL.lua_setfield(L, -2, "Scroll");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind" );
			// Stack trace from here: the copy is popped into the global mtUIDraggableCamera,
			// leaving [methods]. A new table gets __index = methods and is stored as
			// mtpUIDraggableCamera. The final pop leaves the stack as it was on entry.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIDraggableCamera");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIDraggableCamera");
			LuaDLL.lua_pop(L, 1);
		}

 	    /// <summary>
 	    /// Registers the UIDraggableCamera Lua types and builds a Lua type table. Register must
 	    /// have run first, because this reads mtUIDraggableCamera from the globals.
 	    /// </summary>
 	    public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIDraggableCamera");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// This pops mtpMonoBehaviour and makes it the metatable of the method table. Lookups
			// that the method table cannot resolve then go through its __index to the
			// MonoBehaviour members.
			LuaDLL.lua_setmetatable(L, -2);
			// This is the type-info table, holding a name and a __gc hook. It becomes the global
			// UIDraggableCamera.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIDraggableCamera");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// Each pushvalue -4 reaches one slot deeper as the stack grows. From a stack of
			// [methods, info, t, createcstable], the three calls push methods, info and t, in that
			// order, as the three arguments.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// The call asks for no results, so after it the stack is [methods, info, t].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// This pops t and sets it as the metatable of the info table. The next line then pops
			// info into the global, and the final pop removes the method table, restoring the
			// stack.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIDraggableCamera");
			LuaDLL.lua_pop(L, 1);
		}
    }
}
