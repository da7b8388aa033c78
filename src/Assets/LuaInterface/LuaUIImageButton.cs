/*
 * Exposes the fields of a UIImageButton component to Lua through static callbacks. Each callback
 * takes the component from Lua stack slot 1. A getter pushes one field, and a setter stores stack
 * slot 2 into that field. Register collects these callbacks into a method table and publishes it
 * as the global mtUIImageButton, plus a proxy global mtpUIImageButton whose __index is that table.
 * SetMtLink needs both this table and the global mtpMonoBehaviour to exist already, so it must run
 * after Register. It links the table to mtpMonoBehaviour and builds the global UIImageButton
 * through the Lua function createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

using Object=UnityEngine.Object;

namespace LuaInterface {
	public class LuaUIImageButton {
		public LuaUIImageButton() {}
		/// <summary>
		/// This is the same dictionary instance as LuaStatic.objs, not a copy. It is keyed by a
		/// userdata address converted to long, and get_isnil reads it directly.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long,object> objs=LuaStatic.objs;
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isEnabled (IntPtr L) {
			// The `as` cast yields null both when no object is found and when the object is not a
			// UIImageButton. Either case raises a Lua error after a traceback.
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.isEnabled);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_isEnabled (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			// Uses Lua truthiness: only nil and false give false, so a number such as 0 sets the
			// flag to true.
			obj.isEnabled = LuaDLL.lua_toboolean(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_target (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			// A null target still goes through addGameObject2Lua, with a null object and an empty
			// type name. A non-null sprite is pushed under the type name "UISprite".
			if (obj.target==null) {
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			} else {
				LuaStatic.addGameObject2Lua(L, obj.target, "UISprite");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_target (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			// Nil clears the target. Any other value is cast directly to UISprite, so a non-sprite
			// object throws InvalidCastException in C# instead of raising a Lua error.
			if (!LuaDLL.lua_isnil(L,2)) {
				obj.target = (UISprite)Funcs.GetObj(L,2);;
			} else {
				obj.target=null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_normalSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.normalSprite);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_normalSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			obj.normalSprite = LuaDLL.lua_tostring(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_hoverSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.hoverSprite);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_hoverSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			obj.hoverSprite = LuaDLL.lua_tostring(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pressedSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.pressedSprite);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pressedSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			obj.pressedSprite = LuaDLL.lua_tostring(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_disabledSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, obj.disabledSprite);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_disabledSprite (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			obj.disabledSprite = LuaDLL.lua_tostring(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pixelSnap (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, obj.pixelSnap);
				return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_pixelSnap (IntPtr L) {
			UIImageButton obj = Funcs.GetObj(L, 1) as UIImageButton;
			if (obj == null) {
				LuaStatic.traceback(L,"nullobj call");
					LuaDLL.lua_error(L);
				return 1;
			}
			obj.pixelSnap = LuaDLL.lua_toboolean(L, 2);;
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil (IntPtr L) {
			// Uses the raw userdata address as the key into objs, so GetObj is bypassed and no
			// error is raised for unknown objects.
			IntPtr udata = LuaDLL.lua_touserdata(L, 1);
			UIImageButton obj = null;
			object tmp = null;
				if (objs.TryGetValue(udata.ToInt64(), out tmp)) {
					obj = (UIImageButton)tmp;
					// Unity's overloaded == also treats a destroyed component as null, so a
					// destroyed button reports true here.
					LuaDLL.lua_pushboolean(L, obj == null);
			} else {
				// A userdata that was never registered, or has been removed from objs, counts as
				// nil.
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}
		/// <summary>
		/// Leaves the Lua stack as it found it. The new method table stays at -1 throughout, and
		/// each push/setfield pair adds one entry to it under the Lua-visible name.
		/// </summary>
		public static void Register(IntPtr L) {
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, get_isEnabled);
			LuaDLL.lua_setfield(L, -2, "get_isEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, set_isEnabled);
			LuaDLL.lua_setfield(L, -2, "set_isEnabled");
			LuaDLL.lua_pushstdcallcfunction(L, get_target);
			LuaDLL.lua_setfield(L, -2, "get_target");
			LuaDLL.lua_pushstdcallcfunction(L, set_target);
			LuaDLL.lua_setfield(L, -2, "set_target");
			LuaDLL.lua_pushstdcallcfunction(L, get_normalSprite);
			LuaDLL.lua_setfield(L, -2, "get_normalSprite");
			LuaDLL.lua_pushstdcallcfunction(L, set_normalSprite);
			LuaDLL.lua_setfield(L, -2, "set_normalSprite");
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
			LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// The Lua name "unbind" calls LuaStatic.removeGameObjectFrameCache and has no
			// UIImageButton-specific handler.
			LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates the table so setglobal consumes the copy, keeping the original on the
			// stack for the proxy below.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUIImageButton");
			// Creates the proxy table and sets the method table as its __index. setglobal pops the
			// proxy, and the final pop removes the method table.
			LuaDLL.lua_newtable (L);
			LuaDLL.lua_pushvalue (L, -2);
			LuaDLL.lua_setfield (L, -2, "__index");
			LuaDLL.lua_setglobal (L, "mtpUIImageButton");
			LuaDLL.lua_pop(L,1);
		}
		public static void SetMtLink(IntPtr L) {
			// Stack after the two gets: mtUIImageButton, mtpMonoBehaviour. setmetatable pops
			// mtpMonoBehaviour and makes it the metatable of the method table, so lookups missing
			// here can reach the MonoBehaviour methods.
			LuaDLL.lua_getglobal (L, "mtUIImageButton");
	LuaDLL.lua_getglobal (L, "mtpMonoBehaviour");
	LuaDLL.lua_setmetatable (L, -2);
	// This table carries the name "UIImageButton" and a __gc handler, LuaStatic.GameObjectGC. It
	// is the table that ends up as the global UIImageButton.
	LuaDLL.lua_newtable (L);
	LuaDLL.lua_pushstring (L, "UIImageButton");
	LuaDLL.lua_setfield (L, -2, "name");
	LuaDLL.lua_pushstdcallcfunction (L, LuaStatic.GameObjectGC);
	LuaDLL.lua_setfield (L, -2, "__gc");
	LuaDLL.lua_newtable (L);
	LuaDLL.lua_getglobal (L, "createcstable");
	// Before this step the stack holds mt, info, new, createcstable. Each pushvalue(-4) reaches
	// one deeper original, so the three pushes copy mt, then info, then new. createcstable is
	// therefore called with (method table, info table, new table).
	LuaDLL.lua_pushvalue (L, -4);
	LuaDLL.lua_pushvalue (L, -4);
	LuaDLL.lua_pushvalue (L, -4);
	LuaDLL.lua_pcall (L, 3, 0, 0);
	// After pcall the stack is mt, info, new. setmetatable pops the new table and makes it the
	// metatable of the info table. setglobal then pops info as UIImageButton, and the last pop
	// removes the method table.
	LuaDLL.lua_setmetatable (L, -2);
	LuaDLL.lua_setglobal (L, "UIImageButton");
	LuaDLL.lua_pop (L, 1); 
		}
	}
}
