/*
 * Exposes a UIToggleEx component's fields and static state to Lua scripts as C functions that take
 * the component from Lua stack slot 1 and push or store one value. Register builds a method table,
 * publishes it as global mtUIToggleEx, and wraps it as the __index of global mtpUIToggleEx.
 * SetMtLink must run after that and after the parent's Register, because it chains mtUIToggleEx to
 * mtpUIWidgetContainer and builds the global UIToggleEx table through the Lua function
 * createcstable. Instance getters and setters share one guard: a missing or wrong-typed self
 * raises a Lua error. List-valued members are copied to and from Lua arrays indexed from 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    public class LuaUIToggleEx
    {
       /// <summary>
       /// Same dictionary instance as LuaStatic.objs, keyed by the address of a Lua userdata;
       /// get_isnil looks objects up in it.
       /// </summary>
       public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Getter for value: with the toggle at slot 1, pushes one boolean and returns 1, the count
		/// of results handed back to Lua.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_value(IntPtr L)
		{
			// The as-cast yields null both when slot 1 holds nothing and when it holds an object
			// of another type, so either case takes the error branch.
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				// The traceback is taken before lua_error raises the Lua error, so the script sees
				// a failure at the call site instead of a NullReferenceException inside C#; the
				// return 1 below is reached only if lua_error comes back.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.value);
			return 1;
		}
		/// <summary>
		/// Setter for value, called as set_value(toggle, v): lua_toboolean follows Lua truth, so
		/// only nil and false give false; for example set_value(t, 0) stores true. It returns 0
		/// because nothing is pushed.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_value(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.value = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_isChecked(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.isChecked);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_isChecked(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.isChecked = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		/// <summary>
		/// Static getter that needs no self: builds a new Lua array from UIToggleEx.list, giving
		/// item n the key n starting at 1.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_list(IntPtr L)
		{
			// property function
			int i = 0;
            LuaDLL.lua_newtable(L);
			foreach (var v in UIToggleEx.list)
			{
				if (v == null)
				{
					// A null entry still goes through addGameObject2Lua and still advances i, so
					// later items keep the same index they have in the list.
					LuaStatic.addGameObject2Lua(L, null, String.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, v, "UIToggleEx");
				}
				// Stack here is table, item. Pushing i and inserting it at -2 gives table, i,
				// item, so settable at -3 stores table[i] = item and pops both, leaving only the
				// table; after three items the table has keys 1, 2, 3.
				++i;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		/// <summary>
		/// Static setter taking a Lua array at slot 1; UIToggleEx.list is replaced by a new list,
		/// so its previous contents are dropped even when the table is empty.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_list(IntPtr L)
		{
			// property function
			UIToggleEx.list = new BetterList<UIToggleEx>();
			// lua_objlen gives the array length; an empty table leaves the new list empty.
			int tblLength = LuaDLL.lua_objlen(L, 1);
			for (int i = 0; i < tblLength; ++i)
			{
				UIToggleEx v = null;
                // After the key is pushed, -2 is slot 1 only if the table was the sole stack value
                // on entry; extra arguments would make gettable read from another slot.
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // Nil elements become null entries so the list stays aligned with the table's
                // indexes; other elements go through a direct cast, which throws for objects that
                // are not UIToggleEx.
                if (!LuaDLL.lua_isnil(L, -1))
				{
					v = (UIToggleEx)Funcs.GetObj(L, -1);
				}
				else 
				{
					v = null;
				}
				// Popping the fetched element returns the stack to just the table before the next
				// iteration, keeping -2 pointing at it.
				LuaDLL.lua_pop(L, 1);
				UIToggleEx.list.Add(v);
			}
			return 0;
		}
		/// <summary>
		/// Reads the static UIToggleEx.current, so unlike the instance getters it takes no self and
		/// has no null-self error path.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_current(IntPtr L)
		{
			// property function
			if (UIToggleEx.current == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, UIToggleEx.current, "UIToggleEx");
			}
			return 1;
		}

		/// <summary>
		/// Static setter: nil at slot 1 clears UIToggleEx.current; any other value is cast to
		/// UIToggleEx.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_current(IntPtr L)
		{
			// property function
			if (!LuaDLL.lua_isnil(L, 1))
			{
				UIToggleEx.current = (UIToggleEx)Funcs.GetObj(L, 1);
			}
			else 
			{
				UIToggleEx.current = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_group(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushinteger(L, obj.group);
			return 1;
		}
		/// <summary>
		/// lua_tointeger gives 0 for a value that is neither a number nor a numeric string, so
		/// set_group(t, nil) stores group 0.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_group(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.group = LuaDLL.lua_tointeger(L, 2);
			return 0;
		}
		/// <summary>
		/// The sprite is wrapped under the type name UIWidget, the field's declared type, whatever
		/// its runtime subclass.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_activeSprite(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (obj.activeSprite == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.activeSprite, "UIWidget");
			}
			return 1;
		}
		/// <summary>
		/// Nil at slot 2 clears activeSprite; a non-nil value is cast to UIWidget and must be one.
		/// The animation and inactive setters below follow the same rule with their own types.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_activeSprite(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.activeSprite = (UIWidget)Funcs.GetObj(L, 2);
			}
			else 
			{
				obj.activeSprite = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_activeAnimation(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (obj.activeAnimation == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.activeAnimation, "Animation");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_activeAnimation(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.activeAnimation = (UnityEngine.Animation)Funcs.GetObj(L, 2);
			}
			else 
			{
				obj.activeAnimation = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_inactiveSprite(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (obj.inactiveSprite == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.inactiveSprite, "UIWidget");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_inactiveSprite(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.inactiveSprite = (UIWidget)Funcs.GetObj(L, 2);
			}
			else 
			{
				obj.inactiveSprite = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_inactiveAnimation(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (obj.inactiveAnimation == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, obj.inactiveAnimation, "Animation");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_inactiveAnimation(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (!LuaDLL.lua_isnil(L, 2))
			{
				obj.inactiveAnimation = (UnityEngine.Animation)Funcs.GetObj(L, 2);
			}
			else 
			{
				obj.inactiveAnimation = null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_startsActive(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.startsActive);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_startsActive(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.startsActive = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_instantTween(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.instantTween);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_instantTween(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.instantTween = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_optionCanBeNone(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.optionCanBeNone);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_optionCanBeNone(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.optionCanBeNone = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		/// <summary>
		/// Copies the onChange list into a fresh Lua array the same way get_list does, each element
		/// wrapped under the type name EventDelegate.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_onChange(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			int i = 0;
            LuaDLL.lua_newtable(L);
			foreach (var v in obj.onChange)
			{
				if (v == null)
				{
					LuaStatic.addGameObject2Lua(L, null, String.Empty);
				}
				else
				{
					LuaStatic.addGameObject2Lua(L, v, "EventDelegate");
				}
				++i;
                LuaDLL.lua_pushnumber(L, i);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
			}
			return 1;
		}
		/// <summary>
		/// Replaces onChange outright with a list built from the array at slot 2; existing
		/// delegates are discarded, not merged.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int set_onChange(IntPtr L)
		{
			UIToggleEx obj = Funcs.GetObj(L, 1) as UIToggleEx;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			obj.onChange = new List<EventDelegate>();
			int tblLength = LuaDLL.lua_objlen(L, 2);
			for (int i = 0; i < tblLength; ++i)
			{
				EventDelegate v = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // Here -2 is the table at slot 2 only when the call passed exactly the toggle and
                // the table.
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
				obj.onChange.Add(v);
			}
			return 0;
		}
		/// <summary>
		/// Static call GetActiveToggle(group [, typeName]): looks up the toggle for the integer
		/// group and pushes it, or the null wrapper when none is found.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int GetActiveToggle(IntPtr L)
		{
			int arg0 = 0;
			arg0 = LuaDLL.lua_tointeger(L, 1);
			UIToggleEx o = UIToggleEx.GetActiveToggle(arg0);
			// The wrapper type name defaults to the object's runtime class; a string at slot 2
			// overrides it. lua_isstring is also true for numbers, so a numeric second argument is
			// taken as a type name too.
			String destType = (o != null)?o.GetType().Name :String.Empty;
			if (LuaDLL.lua_isstring(L, 2))
			{
				destType = LuaDLL.lua_tostring(L, 2);
			}
			if (o == null)
			{
				LuaStatic.addGameObject2Lua(L, null, String.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o, destType);
			}
			return 1;
		}
		/// <summary>
		/// Pushes true when the userdata at slot 1 has no entry in objs or its stored value
		/// compares equal to null, and false otherwise.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))] 
		public static int get_isnil(IntPtr L)
		{
			
			IntPtr Lis = LuaDLL.lua_touserdata(L, 1);
			UIToggleEx obj = null;
			object va = null;
			// The userdata's address, widened to Int64, is the key into the shared objs
			// dictionary.
			if (objs.TryGetValue(Lis.ToInt64(), out va) == true)
			{
				obj =  (UIToggleEx)va;
				LuaDLL.lua_pushboolean(L, obj == null);
			}
			else LuaDLL.lua_pushboolean(L, true);
			return 1;
		}

		/// <summary>
		/// Builds the method table that scripts use for UIToggleEx and leaves the Lua stack as it
		/// found it.
		/// </summary>
		public static void Register(IntPtr L)
        {
			
			LuaDLL.lua_newtable(L);

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_value));
			LuaDLL.lua_setfield(L, -2, "get_value");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_value));
			LuaDLL.lua_setfield(L, -2, "set_value");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isChecked));
			LuaDLL.lua_setfield(L, -2, "get_isChecked");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_isChecked));
			LuaDLL.lua_setfield(L, -2, "set_isChecked");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_list));
			LuaDLL.lua_setfield(L, -2, "get_list");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_list));
			LuaDLL.lua_setfield(L, -2, "set_list");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_current));
			LuaDLL.lua_setfield(L, -2, "get_current");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_current));
			LuaDLL.lua_setfield(L, -2, "set_current");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_group));
			LuaDLL.lua_setfield(L, -2, "get_group");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_group));
			LuaDLL.lua_setfield(L, -2, "set_group");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_activeSprite));
			LuaDLL.lua_setfield(L, -2, "get_activeSprite");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_activeSprite));
			LuaDLL.lua_setfield(L, -2, "set_activeSprite");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_activeAnimation));
			LuaDLL.lua_setfield(L, -2, "get_activeAnimation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_activeAnimation));
			LuaDLL.lua_setfield(L, -2, "set_activeAnimation");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_inactiveSprite));
			LuaDLL.lua_setfield(L, -2, "get_inactiveSprite");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_inactiveSprite));
			LuaDLL.lua_setfield(L, -2, "set_inactiveSprite");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_inactiveAnimation));
			LuaDLL.lua_setfield(L, -2, "get_inactiveAnimation");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_inactiveAnimation));
			LuaDLL.lua_setfield(L, -2, "set_inactiveAnimation");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_startsActive));
			LuaDLL.lua_setfield(L, -2, "get_startsActive");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_startsActive));
			LuaDLL.lua_setfield(L, -2, "set_startsActive");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_instantTween));
			LuaDLL.lua_setfield(L, -2, "get_instantTween");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_instantTween));
			LuaDLL.lua_setfield(L, -2, "set_instantTween");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_optionCanBeNone));
			LuaDLL.lua_setfield(L, -2, "get_optionCanBeNone");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_optionCanBeNone));
			LuaDLL.lua_setfield(L, -2, "set_optionCanBeNone");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_onChange));
			LuaDLL.lua_setfield(L, -2, "get_onChange");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_onChange));
			LuaDLL.lua_setfield(L, -2, "set_onChange");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(GetActiveToggle));
			LuaDLL.lua_setfield(L, -2, "GetActiveToggle");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// unbind is served by LuaStatic.removeGameObjectFrameCache rather than by a member of
			// this class.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// The copy is consumed by setglobal, so the method table itself stays on the stack for
			// the next step.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIToggleEx");
            // A second table gets __index pointing at the method table and is stored as
            // mtpUIToggleEx; making it the metatable of another table lets that table fall back to
            // these functions, which is how SetMtLink chains a class to its parent.
            LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIToggleEx");
			// Pops the method table, the last value this method left on the stack.
			LuaDLL.lua_pop(L, 1);
        }
		/// <summary>
		/// Must run after Register of this class and of UIWidgetContainer, since it reads both of
		/// their globals.
		/// </summary>
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIToggleEx");
			LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
			// mtUIToggleEx gets mtpUIWidgetContainer as metatable, so a lookup not found here
			// continues into UIWidgetContainer's methods through that table's __index.
			LuaDLL.lua_setmetatable(L, -2);
			// New table that becomes the global UIToggleEx; it carries the class name and
			// LuaStatic.GameObjectGC as its __gc handler.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIToggleEx");
			LuaDLL.lua_setfield(L, -2, "name");

            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack is now method table, class table, new empty table, then createcstable.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");


			// Each pushvalue at -4 copies the next item down as the stack grows, so createcstable
			// receives method table, class table and empty table, in that order.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// pcall removes the function and its three arguments and asks for no results.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The empty table, after createcstable has run on it, becomes the metatable of the
			// class table and is popped.
			LuaDLL.lua_setmetatable(L, -2);
			// Pops the class table into the global UIToggleEx; only the method table remains,
			// removed by the final pop.
			LuaDLL.lua_setglobal(L, "UIToggleEx");

            LuaDLL.lua_pop(L, 1);
		}
    }
}
