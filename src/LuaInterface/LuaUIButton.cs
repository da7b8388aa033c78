/*
 * Binds NGUI's UIButton to Lua: the static current button, sprite names, dragHighlight, pixelSnap,
 * the onClick delegate list and a null check. Instance accessors read self from stack slot 1 and
 * any new value from slot 2, while get_current and set_current, being static, use slot 1 for the
 * value. Register builds mtUIButton and mtpUIButton. SetMtLink then makes mtpUIButtonColor the
 * metatable of mtUIButton, so names not found here are looked up through that table, and publishes
 * the global UIButton.
 */
using System;
using System.Collections.Generic;

namespace LuaInterface
{
	public class LuaUIButton
	{
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_current(IntPtr L)
		{
			// Reads the static UIButton.current; nothing on the stack is used.
			LuaStatic.addGameObject2Lua(L, UIButton.current, "UIButton");
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_current(IntPtr L)
		{
			// nil clears the current button; any other value is cast directly, so a wrapper of
			// another type throws instead of raising the Lua error used by the instance accessors.
			UIButton.current = LuaDLL.lua_isnil(L, 1) ? null : (UIButton)Funcs.GetObj(L, 1);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_dragHighlight(IntPtr L)
		{
			// Every instance accessor starts with this guard: an as-cast gives null for a missing
			// object or a different type, and that case reports nullobj call with a traceback
			// through lua_error.
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.dragHighlight);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_dragHighlight(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua truthiness: only nil and false clear the flag.
			obj.dragHighlight = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hoverSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.hoverSprite);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hoverSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tostring also converts a number argument to its string form.
			obj.hoverSprite = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pressedSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.pressedSprite);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pressedSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.pressedSprite = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_disabledSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.disabledSprite);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_disabledSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.disabledSprite = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pixelSnap(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.pixelSnap);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pixelSnap(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.pixelSnap = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_normalSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.normalSprite);
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_normalSprite(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.normalSprite = LuaDLL.lua_tostring(L, 2);
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_onClick(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Builds a 1-based Lua array: each delegate is wrapped, and lua_rawseti pops it into
			// the table at index 1, 2 and so on; an empty list gives an empty table. Adding or
			// removing entries in that table does not change the button until it is passed to
			// set_onClick.
			LuaDLL.lua_newtable(L);
			int order = 0;
			foreach (EventDelegate d in obj.onClick)
			{
				LuaStatic.addGameObject2Lua(L, d, "EventDelegate");
				LuaDLL.lua_rawseti(L, -2, ++order);
			}
			return 1;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_onClick(IntPtr L)
		{
			UIButton obj = Funcs.GetObj(L, 1) as UIButton;
			if (obj == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A new list replaces the old one, so an empty table clears every handler and the
			// previous list object is left untouched.
			obj.onClick = new List<EventDelegate>();
			// lua_objlen gives the array length, so a table {d1, d2} runs i = 1 and 2. Each
			// rawgeti pushes one entry, which is added and then popped to keep the stack balanced;
			// a nil entry in that range is stored as null.
			int count = LuaDLL.lua_objlen(L, 2);
			for (int i = 1; i <= count; i++)
			{
				LuaDLL.lua_rawgeti(L, 2, i);
				obj.onClick.Add(LuaDLL.lua_isnil(L, -1) ? null : (EventDelegate)Funcs.GetObj(L, -1));
				LuaDLL.lua_pop(L, 1);
			}
			return 0;
		}

		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// An unknown userdata, or one whose UIButton has been destroyed, reports true through
			// Unity's overloaded == after the cast.
			IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
			object o = null;
			if (objs.TryGetValue(ptr.ToInt64(), out o))
			{
				LuaDLL.lua_pushboolean(L, (UIButton)o == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}

		public static void Register(IntPtr L)
		{
			// Every accessor is stored under its own name, together with get_isnil and unbind
			// (LuaStatic.removeGameObjectFrameCache). A copy of the table becomes mtUIButton, and
			// a new table with __index set to it becomes mtpUIButton before the original is
			// popped.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_current);
			LuaDLL.lua_setfield(L, -2, "get_current");
			LuaDLL.lua_pushstdcallcfunction(L, set_current);
			LuaDLL.lua_setfield(L, -2, "set_current");
			LuaDLL.lua_pushstdcallcfunction(L, get_dragHighlight);
			LuaDLL.lua_setfield(L, -2, "get_dragHighlight");
			LuaDLL.lua_pushstdcallcfunction(L, set_dragHighlight);
			LuaDLL.lua_setfield(L, -2, "set_dragHighlight");
			LuaDLL.lua_pushstdcallcfunction(L, get_hoverSprite);
			LuaDLL.lua_setfield(L, -2, "get_hoverSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_hoverSprite);
			LuaDLL.lua_setfield(L, -2, "set_hoverSprite");
			LuaDLL.lua_pushstdcallcfunction(L, get_pressedSprite);
			LuaDLL.lua_setfield(L, -2, "get_pressedSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_pressedSprite);
			LuaDLL.lua_setfield(L, -2, "set_pressedSprite");
			LuaDLL.lua_pushstdcallcfunction(L, get_disabledSprite);
			LuaDLL.lua_setfield(L, -2, "get_disabledSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_disabledSprite);
			LuaDLL.lua_setfield(L, -2, "set_disabledSprite");
			LuaDLL.lua_pushstdcallcfunction(L, get_pixelSnap);
			LuaDLL.lua_setfield(L, -2, "get_pixelSnap");
			LuaDLL.lua_pushstdcallcfunction(L, set_pixelSnap);
			LuaDLL.lua_setfield(L, -2, "set_pixelSnap");
			LuaDLL.lua_pushstdcallcfunction(L, get_normalSprite);
			LuaDLL.lua_setfield(L, -2, "get_normalSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_normalSprite);
			LuaDLL.lua_setfield(L, -2, "set_normalSprite");
			LuaDLL.lua_pushstdcallcfunction(L, get_onClick);
			LuaDLL.lua_setfield(L, -2, "get_onClick");
			LuaDLL.lua_pushstdcallcfunction(L, set_onClick);
			LuaDLL.lua_setfield(L, -2, "set_onClick");
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIButton");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUIButton");
			LuaDLL.lua_pop(L, 1);
		}

		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L, "mtUIButton");
			// Making the global mtpUIButtonColor the metatable of mtUIButton sends keys missing
			// here through that table; mtpUIButtonColor must already be set when this runs for the
			// link to take effect.
			LuaDLL.lua_getglobal(L, "mtpUIButtonColor");
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UIButton");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L, "createcstable");
			// createcstable is called with mtUIButton, the name/__gc table and the new table. The
			// new table then becomes the metatable of the name/__gc table, which is what the
			// global UIButton holds.
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pcall(L, 3, 0, 0);
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UIButton");
			LuaDLL.lua_pop(L, 1);
		}
	}
}
