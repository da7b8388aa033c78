/*
 * Exposes TweenFOV components to Lua through static callbacks. Each callback resolves stack slot 1
 * to a live component, then pushes or assigns its camera, fov, value, from or to, or calls its
 * start/end capture methods. Register builds a method table, publishes it as global mtTweenFOV and
 * wraps it as the __index of mtpTweenFOV. SetMtLink later chains that table to mtpUITweener and
 * creates global TweenFOV, so it needs Register and the registration that sets mtpUITweener to
 * have run first. Each callback returns how many values it left on the Lua stack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaTweenFOV
	{
		public LuaTweenFOV()
		{
		}

		/// <summary>
		/// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so get_isnil sees
		/// entries any binding stores there, keyed by userdata address.
		/// </summary>
		public static readonly Dictionary<Int64, object> objs = LuaStatic.objs;

		/// <summary>
		/// The attribute lets the static method be handed to Lua as a native lua_CFunction callback
		/// under ahead-of-time compilation; every callback here carries it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_cachedCamera(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			// Casting to UnityEngine.Object makes == use Unity's overload, so a destroyed
			// component counts as null, as does a missing or wrong-typed argument, which the as
			// cast turns into null.
			if ((UnityEngine.Object)o == null)
			{
				// The message is reported and lua_error raises it into the calling Lua code
				// instead of producing a result.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

            // An unset or destroyed camera goes to Lua as a null object with an empty type name,
            // not as a stale reference.
            if (((UnityEngine.Object)o.cachedCamera) == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				return 1;
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, o.cachedCamera, "Camera");
				return 1;
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_fov(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, o.fov);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_fov(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			// lua_tonumber gives 0 for a non-numeric slot 2, so a bad argument sets fov to 0
			// rather than failing; the double is narrowed to float and no values are returned.
			o.fov = (float)LuaDLL.lua_tonumber(L, 2);

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_value(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, o.value);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_value(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.value = (float)LuaDLL.lua_tonumber(L, 2);

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_from(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, o.from);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_from(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.from = (float)LuaDLL.lua_tonumber(L, 2);

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_to(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			LuaDLL.lua_pushnumber(L, o.to);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_to(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.to = (float)LuaDLL.lua_tonumber(L, 2);

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Begin(IntPtr L)
		{
			// Slot 1 is an optional GameObject, slots 2 and 3 are numbers passed straight to
			// TweenFOV.Begin, and slot 4 is an optional name.
			GameObject arg1 = null;
			System.Single arg2 = 0f;
			System.Single arg3 = 0f;
			string arg4;


			// A non-nil slot 1 is cast directly, so if GetObj returns something other than a
			// GameObject, this throws InvalidCastException instead of yielding null.
			if (!LuaDLL.lua_isnil(L, 1))
				arg1 = (GameObject)Funcs.GetObj(L, 1);
			else
				arg1 = null;

			arg2 = (float)LuaDLL.lua_tonumber(L, 2);


			arg3 = (float)LuaDLL.lua_tonumber(L, 3);

			TweenFOV tween = TweenFOV.Begin(arg1, arg2, arg3);
            // The name defaults to the runtime type name, e.g. "TweenFOV" for a plain TweenFOV; a
            // string in slot 4, or a number, which lua_isstring also accepts, overrides it.
            arg4 = (tween != null) ? tween.GetType().Name : string.Empty;

			if (LuaDLL.lua_isstring(L, 4))
			{
				arg4 = LuaDLL.lua_tostring(L, 4);
			}

            // If Begin returned null or a destroyed tween, Lua gets null with an empty name and
            // any slot 4 name is ignored.
            if (((UnityEngine.Object)tween) == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
				return 1;
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, tween, arg4);
				return 1;
			}
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetStartToCurrentValue(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.SetStartToCurrentValue();

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SetEndToCurrentValue(IntPtr L)
		{
			TweenFOV o = Funcs.GetObj(L, 1) as TweenFOV;

			if ((UnityEngine.Object)o == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}

			o.SetEndToCurrentValue();

			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Uses the raw userdata address as the key instead of Funcs.GetObj, so the query
			// answers without raising an error for a missing object.
			IntPtr instPtr = LuaDLL.lua_touserdata(L, 1);
			TweenFOV inst = null;
			object temp = null;

			// Yields true when the address was never stored or the stored component has since been
			// destroyed; false only for a live component.
			if (objs.TryGetValue(instPtr.ToInt64(), out temp))
			{
				inst = (TweenFOV)temp;
				LuaDLL.lua_pushboolean(L, ((UnityEngine.Object)inst) == null);
				return 1;
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
				return 1;
			}
		}

		public static void Register(IntPtr L)
		{
			// Creates method table T; each pushstdcallcfunction/setfield pair pops one function
			// into T, leaving only T on the stack.
			LuaDLL.lua_newtable(L);

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_cachedCamera));
			LuaDLL.lua_setfield(L, -2, "get_cachedCamera");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_fov));
			LuaDLL.lua_setfield(L, -2, "get_fov");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_fov));
			LuaDLL.lua_setfield(L, -2, "set_fov");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_value));
			LuaDLL.lua_setfield(L, -2, "get_value");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_value));
			LuaDLL.lua_setfield(L, -2, "set_value");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_from));
			LuaDLL.lua_setfield(L, -2, "get_from");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_from));
			LuaDLL.lua_setfield(L, -2, "set_from");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_to));
			LuaDLL.lua_setfield(L, -2, "get_to");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(set_to));
			LuaDLL.lua_setfield(L, -2, "set_to");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(Begin));
			LuaDLL.lua_setfield(L, -2, "Begin");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetStartToCurrentValue));
			LuaDLL.lua_setfield(L, -2, "SetStartToCurrentValue");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(SetEndToCurrentValue));
			LuaDLL.lua_setfield(L, -2, "SetEndToCurrentValue");

			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");

			// "unbind" maps to the shared LuaStatic cache-removal callback rather than a TweenFOV
			// method.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");


			// Duplicates T so setglobal consumes one copy while T stays available for the proxy
			// step.
			LuaDLL.lua_pushvalue(L, -1);

			LuaDLL.lua_setglobal(L, "mtTweenFOV");

			// The stack becomes [T, P, T]; setfield stores P.__index = T and setglobal publishes P
			// as mtpTweenFOV, so lookups on values whose metatable is P reach these callbacks.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpTweenFOV");

			// Drops the remaining T, leaving the stack as it was on entry.
			LuaDLL.lua_pop(L, 1);

		}

		public static void SetMtLink(IntPtr L)
		{
			// T gets mtpUITweener as its metatable, so names missing from T are looked up through
			// the UITweener proxy.
			LuaDLL.lua_getglobal(L, "mtTweenFOV");
			LuaDLL.lua_getglobal(L, "mtpUITweener");
			LuaDLL.lua_setmetatable(L, -2);

			// New table M carries name "TweenFOV" and __gc bound to LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "TweenFOV");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");


			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// The stack is [T, M, N, createcstable]; each pushvalue -4 reaches one slot deeper as
			// the stack grows, copying T, then M, then N, and pcall calls createcstable(T, M, N)
			// with no results kept.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The stack is back to [T, M, N]: N becomes M's metatable, M becomes global TweenFOV,
			// and the final pop removes T.
			LuaDLL.lua_setmetatable(L, -2);

			LuaDLL.lua_setglobal(L, "TweenFOV");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
