/*
 * Lets Lua scripts read and write properties of a UIBasicSprite through static callbacks that
 * follow the Lua C-function convention. Each callback reads the target from stack slot 1 and, if
 * it is missing, raises a Lua error. Otherwise a getter pushes one value and returns 1, and a
 * setter reads the new value from slot 2 and returns 0. Register gathers the callbacks into the
 * global table mtUIBasicSprite and makes mtpUIBasicSprite, whose __index points at it. SetMtLink
 * reads globals that Register and the widget registration set, so it has to run after both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	/// <summary>
	/// Has no instance state: every member is static and works only on the Lua state passed in.
	/// </summary>
	public class LuaUIBasicSprite
	{
		public LuaUIBasicSprite()
		{
		}

		/// <summary>
		/// Holds the same dictionary instance as LuaStatic.objs, keyed by the native userdata
		/// address as a long. get_isnil is the only method here that reads it.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		/// <summary>
		/// Lets the method be handed to native Lua as a plain function pointer. IL2CPP builds need
		/// this because they cannot marshal managed callbacks without it.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_type(IntPtr L)
		{
			// Slot 1 is the Lua receiver. The 'as' cast yields null both when GetObj finds nothing
			// and when it finds an object of another type, and the check below handles both cases.
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                // In standard Lua, lua_error unwinds and does not come back. The return below only
                // satisfies C#'s need for a return value on every path.
                LuaDLL.lua_error(L);
                return 1;
			}

			// The enum goes to Lua as its underlying integer, so Lua code compares against
			// numbers, not names.
			LuaDLL.lua_pushinteger(L, (int)obj.type);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_type(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// lua_tointeger gives 0 for a value that is not a number, so a non-number argument
			// stores the enum member whose value is 0.
			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			// The integer is cast straight to the enum. Lua should therefore pass a numeric value
			// such as one returned by get_type.
			obj.type = (UIBasicSprite.Type)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_flip(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.flip);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_flip(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			// The same integer-to-enum cast as set_type. A value read by get_flip can be written
			// back unchanged.
			obj.flip = (UIBasicSprite.Flip)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_fillDirection(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.fillDirection);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_fillDirection(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			obj.fillDirection = (UIBasicSprite.FillDirection)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_fillAmount(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// The float is widened to a Lua number (a double), so Lua may see trailing digits, for
			// example 0.1f shows as 0.100000001….
			LuaDLL.lua_pushnumber(L, obj.fillAmount);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_fillAmount(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// lua_tonumber returns a double, which is narrowed to float here. A non-number
			// argument becomes 0.
			float arg0 = (float)LuaDLL.lua_tonumber(L, 2);
			obj.fillAmount = arg0;
			return 0;
		}

		/// <summary>
		/// minWidth and minHeight get no setter in Register, so from Lua they are read-only.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_minWidth(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, obj.minWidth);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_minHeight(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, obj.minHeight);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_invert(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.invert);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_invert(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			// Lua truthiness applies: only nil and false give false. Passing the number 0
			// therefore sets invert to true.
			bool arg0 = (bool)LuaDLL.lua_toboolean(L, 2);
			obj.invert = arg0;
			return 0;
		}

		/// <summary>
		/// hasBorder, premultipliedAlpha and pixelSize have getters only, and no set_ entry is
		/// registered for them.
		/// </summary>
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_hasBorder(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.hasBorder);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_premultipliedAlpha(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushboolean(L, obj.premultipliedAlpha);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_pixelSize(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushnumber(L, obj.pixelSize);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_centerType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.centerType);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_centerType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			// The center, left, right, bottom and top setters all use the AdvancedType enum, so
			// one integer means the same mode on every side.
			obj.centerType = (UIBasicSprite.AdvancedType)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_leftType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.leftType);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_leftType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			obj.leftType = (UIBasicSprite.AdvancedType)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_rightType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.rightType);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_rightType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			obj.rightType = (UIBasicSprite.AdvancedType)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_bottomType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.bottomType);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_bottomType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			obj.bottomType = (UIBasicSprite.AdvancedType)arg0;
			return 0;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_topType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			LuaDLL.lua_pushinteger(L, (int)obj.topType);
			return 1;
		}

		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_topType(IntPtr L)
		{
			UIBasicSprite obj = Funcs.GetObj(L, 1) as UIBasicSprite;

			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
			}

			int arg0 = (int)LuaDLL.lua_tointeger(L, 2);
			obj.topType = (UIBasicSprite.AdvancedType)arg0;
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Unlike the other callbacks, this one skips Funcs.GetObj and uses the raw userdata
			// address as the key into objs. A non-userdata argument yields a null pointer, giving
			// key 0.
			IntPtr n = LuaDLL.lua_touserdata(L, 1);
            UIBasicSprite obj = null;
			object o;
			// Pushes true in two cases: no entry exists for the address, or the stored object
			// compares equal to null. Otherwise it pushes false.
			if (objs.TryGetValue(n.ToInt64(), out o))
			{
				// This is a direct cast, so a stored object of another non-null type throws
				// InvalidCastException instead of reporting nil.
				obj = (UIBasicSprite)o;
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
			// The new table stays at index -1 throughout. Each pushstdcallcfunction/setfield(-2)
			// pair stores one function and pops it, leaving the table on top again.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_type);
			LuaDLL.lua_setfield(L, -2, "get_type");
			LuaDLL.lua_pushstdcallcfunction(L, set_type);
			LuaDLL.lua_setfield(L, -2, "set_type");
			LuaDLL.lua_pushstdcallcfunction(L, get_flip);
			LuaDLL.lua_setfield(L, -2, "get_flip");
			LuaDLL.lua_pushstdcallcfunction(L, set_flip);
			LuaDLL.lua_setfield(L, -2, "set_flip");
			LuaDLL.lua_pushstdcallcfunction(L, get_fillDirection);
			LuaDLL.lua_setfield(L, -2, "get_fillDirection");
			LuaDLL.lua_pushstdcallcfunction(L, set_fillDirection);
			LuaDLL.lua_setfield(L, -2, "set_fillDirection");
			LuaDLL.lua_pushstdcallcfunction(L, get_fillAmount);
			LuaDLL.lua_setfield(L, -2, "get_fillAmount");
			LuaDLL.lua_pushstdcallcfunction(L, set_fillAmount);
			LuaDLL.lua_setfield(L, -2, "set_fillAmount");
			LuaDLL.lua_pushstdcallcfunction(L, get_minWidth);
			LuaDLL.lua_setfield(L, -2, "get_minWidth");
			LuaDLL.lua_pushstdcallcfunction(L, get_minHeight);
			LuaDLL.lua_setfield(L, -2, "get_minHeight");
			LuaDLL.lua_pushstdcallcfunction(L, get_invert);
			LuaDLL.lua_setfield(L, -2, "get_invert");
			LuaDLL.lua_pushstdcallcfunction(L, set_invert);
			LuaDLL.lua_setfield(L, -2, "set_invert");
			LuaDLL.lua_pushstdcallcfunction(L, get_hasBorder);
			LuaDLL.lua_setfield(L, -2, "get_hasBorder");
			LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlpha);
			LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
			LuaDLL.lua_pushstdcallcfunction(L, get_pixelSize);
			LuaDLL.lua_setfield(L, -2, "get_pixelSize");
			LuaDLL.lua_pushstdcallcfunction(L, get_centerType);
			LuaDLL.lua_setfield(L, -2, "get_centerType");
			LuaDLL.lua_pushstdcallcfunction(L, set_centerType);
			LuaDLL.lua_setfield(L, -2, "set_centerType");
			LuaDLL.lua_pushstdcallcfunction(L, get_leftType);
			LuaDLL.lua_setfield(L, -2, "get_leftType");
			LuaDLL.lua_pushstdcallcfunction(L, set_leftType);
			LuaDLL.lua_setfield(L, -2, "set_leftType");
			LuaDLL.lua_pushstdcallcfunction(L, get_rightType);
			LuaDLL.lua_setfield(L, -2, "get_rightType");
			LuaDLL.lua_pushstdcallcfunction(L, set_rightType);
			LuaDLL.lua_setfield(L, -2, "set_rightType");
			LuaDLL.lua_pushstdcallcfunction(L, get_bottomType);
			LuaDLL.lua_setfield(L, -2, "get_bottomType");
			LuaDLL.lua_pushstdcallcfunction(L, set_bottomType);
			LuaDLL.lua_setfield(L, -2, "set_bottomType");
			LuaDLL.lua_pushstdcallcfunction(L, get_topType);
			LuaDLL.lua_setfield(L, -2, "get_topType");
			LuaDLL.lua_pushstdcallcfunction(L, set_topType);
			LuaDLL.lua_setfield(L, -2, "set_topType");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// Lua sees the entry under the name unbind, but it calls
			// LuaStatic.removeGameObjectFrameCache.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// lua_setglobal pops its value, so the table is copied first to keep it on the stack
			// for the proxy table below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIBasicSprite");

			// Stack trace: [mt] becomes [mt, proxy], then [mt, proxy, mt]. setfield leaves [mt,
			// proxy], setglobal leaves [mt], and the final pop empties the stack.
			LuaDLL.lua_newtable(L);
			// Setting __index to mtUIBasicSprite means any table that uses mtpUIBasicSprite as its
			// metatable resolves get_/set_ names through these callbacks.
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIBasicSprite");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			// Reads the table Register stored, so calling SetMtLink before Register would work on
			// nil.
			LuaDLL.lua_getglobal(L, "mtUIBasicSprite");
			LuaDLL.lua_getglobal(L, "mtpUIWidget");
			// Gives mtUIBasicSprite the metatable mtpUIWidget and pops it, leaving [mt]. A name
			// missing here, such as a widget accessor, is then looked up through mtpUIWidget's
			// __index.
			LuaDLL.lua_setmetatable(L, -2);
			// Builds the table that becomes the metatable of the global UIBasicSprite, holding its
			// name and a __gc handler.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIBasicSprite");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			// Stack is now [mt, meta, class]. Each pushvalue(-4) below reaches back past the
			// copies already pushed, so the three copies arrive in the order mt, meta, class.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls createcstable(mt, meta, class) with three arguments and no results, leaving
			// [mt, meta, class].
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// Sets meta as the metatable of class and pops meta, leaving [mt, class]. setglobal
			// then consumes class, and the last pop removes mt, so the stack ends as it started.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIBasicSprite");
			LuaDLL.lua_pop(L, 1);
		}

	}

}
