/*
 * Exposes the UIButtonScale fields tweenTarget, hover, pressed and duration to Lua as static C
 * callbacks that take the component from stack slot 1. Getters push one value and return 1.
 * Setters read the new value from slot 2 and return 0. Register collects the callbacks in a method
 * table, published as global mtUIButtonScale, plus a prototype table published as
 * mtpUIButtonScale. SetMtLink is called after Register and needs mtpMonoBehaviour and
 * createcstable to exist: it chains the method table to the MonoBehaviour prototype and builds the
 * global UIButtonScale table.
 */
namespace LuaInterface {

	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public class LuaUIButtonScale {
		public LuaUIButtonScale() {
		}

		/// <summary>
		/// The same dictionary instance as LuaStatic.objs, keyed by userdata address; get_isnil
		/// looks components up here.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_tweenTarget(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			// Casting to UnityEngine.Object uses Unity's equality, so a destroyed component counts
			// as null as well as a missing one.
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			if (o.tweenTarget == null) {
				// A missing target is still pushed, with an empty type name instead of
				// "Transform".
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, o.tweenTarget, "Transform");
			}

			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_tweenTarget(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// Nil in slot 2 clears the target; any other value is cast to Transform, so a
			// non-Transform object throws InvalidCastException.
			if (!LuaDLL.lua_isnil(L, 2)) {
				o.tweenTarget = (UnityEngine.Transform)Funcs.GetObj(L, 2);
			} else {
				o.tweenTarget = null;
			}

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_hover(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaStatic.WriteVector3ToLua(L, o.hover);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_hover(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			UnityEngine.Vector3 a, c;
			c = new UnityEngine.Vector3();
			a = c;
			a = LuaStatic.ReadVector3FromLua(L, 2);
			// Vector3 is a struct, so the component keeps its own copy of the vector read from
			// slot 2.
			o.hover = a;

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_pressed(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaStatic.WriteVector3ToLua(L, o.pressed);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_pressed(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			UnityEngine.Vector3 a, c;
			c = new UnityEngine.Vector3();
			a = c;
			a = LuaStatic.ReadVector3FromLua(L, 2);
			o.pressed = a;

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_duration(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, o.duration);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_duration(IntPtr L) {
			UIButtonScale o = Funcs.GetObj(L, 1) as UIButtonScale;
			if ((UnityEngine.Object)o == null) {
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// The Lua number is a double narrowed to float; a non-numeric value reads as 0 under
			// standard lua_tonumber.
			o.duration = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L) {
			// Unlike the accessors this never raises "nullobj call": an unknown userdata address
			// or a destroyed component both push true.
			IntPtr p = LuaDLL.lua_touserdata(L, 1);
			UIButtonScale o = null;
			object lo = null;
			if (objs.TryGetValue(p.ToInt64(), out lo)) {
				o = (UIButtonScale)lo;
				LuaDLL.lua_pushboolean(L, (UnityEngine.Object)o == null);
			} else {
				LuaDLL.lua_pushboolean(L, true);
			}

			return 1;
		}

		public static void Register(IntPtr L) {
			// Each callback is pushed and then stored by name into the table just below it at -2.
			LuaDLL.lua_newtable(L);			// create Meta table
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_tweenTarget));
			LuaDLL.lua_setfield(L, -2, "get_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_tweenTarget));
			LuaDLL.lua_setfield(L, -2, "set_tweenTarget");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_hover));
			LuaDLL.lua_setfield(L, -2, "get_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_hover));
			LuaDLL.lua_setfield(L, -2, "set_hover");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_pressed));
			LuaDLL.lua_setfield(L, -2, "get_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_pressed));
			LuaDLL.lua_setfield(L, -2, "set_pressed");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_duration));
			LuaDLL.lua_setfield(L, -2, "get_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_duration));
			LuaDLL.lua_setfield(L, -2, "set_duration");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");

			// The table is duplicated so it stays on the stack after lua_setglobal pops the copy.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButtonScale");

			LuaDLL.lua_newtable(L);			// metatable of static\prototype table
			LuaDLL.lua_pushvalue(L, -2);
			// Stack is now method table, prototype; the prototype's __index sends lookups to the
			// method table.
			LuaDLL.lua_setfield(L, -2, "__index");

			LuaDLL.lua_setglobal(L, "mtpUIButtonScale");

			// lua_setglobal already popped the prototype, so this pop removes the method table and
			// leaves the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L) {
			LuaDLL.lua_getglobal(L, "mtUIButtonScale");
			LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
			// Lookups missing from mtUIButtonScale now fall through to the MonoBehaviour
			// prototype.
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstring(L, "UIButtonScale");
			LuaDLL.lua_setfield(L, -2, "name");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");

			// Stack: method table, class table (name, __gc), new table; each pushvalue -4 below
			// copies those three in turn as the three arguments for createcstable.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Pops the table filled by createcstable and makes it the metatable of the class
			// table.
			LuaDLL.lua_setmetatable(L, -2);

			// The class table becomes global UIButtonScale; the final pop removes mtUIButtonScale.
			LuaDLL.lua_setglobal(L, "UIButtonScale");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
