/*
 * Exposes a UISprite component's properties and methods to Lua as C callbacks. Each callback
 * resolves the receiver from stack slot 1 through Funcs.GetObj and raises a Lua error when it is
 * not a UISprite. Otherwise it pushes one result and returns 1, or applies the value in slot 2 and
 * returns 0. Register builds the method table and stores it as the global mtUISprite, plus a proxy
 * mtpUISprite whose __index points at it. SetMtLink runs after Register: it chains that table to
 * mtpUIBasicSprite and publishes the global UISprite class table.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
	public class LuaUISprite
	{
		/// <summary>
		/// Refers to the same dictionary instance as LuaStatic.objs at type initialization, so
		/// get_isnil sees the entries LuaStatic holds. Keys are userdata addresses as long values.
		/// </summary>
		public static readonly Dictionary<long, object> objs = LuaStatic.objs;
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_material(IntPtr L)
		{
			// The as-cast turns both an unresolved handle and an object of another type into null,
			// so both take the error path below.
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				// Attaches a traceback to the message before lua_error raises it. The same guard
				// opens every instance callback in this class; only get_isnil skips it.
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A missing material goes through the same helper with null and an empty class name,
			// so both branches produce the single result that the return value promises.
			if (uISprite.material == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				// Passes the object with the fixed class name Material; get_atlas below does the
				// same with UIAtlas.
				LuaStatic.addGameObject2Lua(L, uISprite.material, "Material");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_atlas(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (uISprite.atlas == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, uISprite.atlas, "UIAtlas");
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_atlas(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Lua nil clears the atlas. Any other value is resolved through Funcs.GetObj and
			// hard-cast, so a value that resolves to a non-UIAtlas object throws
			// InvalidCastException rather than being stored as null.
			if (!LuaDLL.lua_isnil(L, 2))
			{
				uISprite.atlas = ((UIAtlas) Funcs.GetObj(L, 2));
			}
			else
			{
				uISprite.atlas = null;
			}
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_spriteName(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L, uISprite.spriteName);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_spriteName(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 is converted with lua_tostring, with no type check before the assignment.
			uISprite.spriteName = LuaDLL.lua_tostring(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isValid(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, uISprite.isValid);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_border(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The Vector4 border goes to Lua as the one value WriteVector4ToLua writes, matching
			// the return of 1.
			LuaStatic.WriteVector4ToLua(L, uISprite.border);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_pixelSize(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The float widens to double, Lua's number type, without loss.
			LuaDLL.lua_pushnumber(L, (double)uISprite.pixelSize);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_minWidth(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, uISprite.minWidth);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_minHeight(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L, uISprite.minHeight);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_drawingDimensions(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Written the same way as border, as one Vector4 value.
			LuaStatic.WriteVector4ToLua(L, uISprite.drawingDimensions);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_premultipliedAlpha(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, uISprite.premultipliedAlpha);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isCustomUV(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L, uISprite.isCustomUV);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_isCustomUV(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Follows Lua truthiness: only nil and false give false, so passing 0 or an empty
			// string turns custom UVs on.
			uISprite.isCustomUV = LuaDLL.lua_toboolean(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_customUScale(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)uISprite.customUScale);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_customUScale(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_tonumber yields a double, which is narrowed to float here. For example, 16777217
			// becomes 16777216, because a float keeps 24 bits of mantissa. The same narrowing
			// applies to the other custom scale and offset setters.
			uISprite.customUScale = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_customVScale(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)uISprite.customVScale);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_customVScale(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			uISprite.customVScale = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_customUOffset(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)uISprite.customUOffset);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_customUOffset(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			uISprite.customUOffset = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_customVOffset(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushnumber(L, (double)uISprite.customVOffset);
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int set_customVOffset(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			uISprite.customVOffset = (float)LuaDLL.lua_tonumber(L, 2);
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int GetAtlasSprite(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			UISpriteData atlasSprite = uISprite.GetAtlasSprite();
			// The class name defaults to the runtime type name of the returned sprite data, so a
			// subclass instance is handed over under its own type name.
			string klass_name = (atlasSprite != null) ? atlasSprite.GetType().Name : string.Empty;
			// An optional string in slot 2 overrides that default. For example, GetAtlasSprite(s,
			// "SpriteInfo") passes the data on as SpriteInfo.
			if (LuaDLL.lua_isstring(L, 2))
			{
				klass_name = LuaDLL.lua_tostring(L, 2);
			}
			// With no sprite data, any override is ignored and null goes out with an empty class
			// name.
			if (atlasSprite == null)
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L, atlasSprite, klass_name);
			}
			return 1;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int MakePixelPerfect(IntPtr L)
		{
			UISprite uISprite = Funcs.GetObj(L, 1) as UISprite;
			if (uISprite == null)
			{
				LuaStatic.traceback(L, "nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Returns 0, so Lua receives no results from this call.
			uISprite.MakePixelPerfect();
			return 0;
		}
		[MonoPInvokeCallback(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			// Skips Funcs.GetObj and the error guard and uses the raw userdata pointer in slot 1
			// as the key. For example, a userdata at address 0x1F40 is looked up under 8000.
			IntPtr intPtr = LuaDLL.lua_touserdata(L, 1);
			UISprite uISprite = null;
			object obj = null;
			// A handle missing from the map counts as nil. A found entry is cast and compared with
			// null, so a stored null also reports true.
			if (LuaUISprite.objs.TryGetValue(intPtr.ToInt64(), out obj))
			{
				uISprite = (UISprite)obj;
				LuaDLL.lua_pushboolean(L, uISprite == null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L, true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			// Builds the method table at the top of the stack. Each lua_setfield pops the function
			// just pushed, so index -2 keeps addressing the table for every pair below.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_material));
			LuaDLL.lua_setfield(L, -2, "get_material");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_atlas));
			LuaDLL.lua_setfield(L, -2, "get_atlas");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_atlas));
			LuaDLL.lua_setfield(L, -2, "set_atlas");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_spriteName));
			LuaDLL.lua_setfield(L, -2, "get_spriteName");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_spriteName));
			LuaDLL.lua_setfield(L, -2, "set_spriteName");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_isValid));
			LuaDLL.lua_setfield(L, -2, "get_isValid");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_border));
			LuaDLL.lua_setfield(L, -2, "get_border");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_pixelSize));
			LuaDLL.lua_setfield(L, -2, "get_pixelSize");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_minWidth));
			LuaDLL.lua_setfield(L, -2, "get_minWidth");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_minHeight));
			LuaDLL.lua_setfield(L, -2, "get_minHeight");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_drawingDimensions));
			LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_premultipliedAlpha));
			LuaDLL.lua_setfield(L, -2, "get_premultipliedAlpha");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_isCustomUV));
			LuaDLL.lua_setfield(L, -2, "get_isCustomUV");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_isCustomUV));
			LuaDLL.lua_setfield(L, -2, "set_isCustomUV");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_customUScale));
			LuaDLL.lua_setfield(L, -2, "get_customUScale");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_customUScale));
			LuaDLL.lua_setfield(L, -2, "set_customUScale");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_customVScale));
			LuaDLL.lua_setfield(L, -2, "get_customVScale");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_customVScale));
			LuaDLL.lua_setfield(L, -2, "set_customVScale");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_customUOffset));
			LuaDLL.lua_setfield(L, -2, "get_customUOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_customUOffset));
			LuaDLL.lua_setfield(L, -2, "set_customUOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_customVOffset));
			LuaDLL.lua_setfield(L, -2, "get_customVOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.set_customVOffset));
			LuaDLL.lua_setfield(L, -2, "set_customVOffset");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.GetAtlasSprite));
			LuaDLL.lua_setfield(L, -2, "GetAtlasSprite");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.MakePixelPerfect));
			LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUISprite.get_isnil));
			LuaDLL.lua_setfield(L, -2, "get_isnil");
			// Maps unbind to LuaStatic.removeGameObjectFrameCache rather than to a UISprite
			// member.
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
			LuaDLL.lua_setfield(L, -2, "unbind");
			// Duplicates the table so setglobal can consume the copy as mtUISprite while the
			// original stays on the stack for the proxy.
			LuaDLL.lua_pushvalue(L, -1);
			LuaDLL.lua_setglobal(L, "mtUISprite");
			// The proxy gets __index set to the method table and becomes mtpUISprite. Any table
			// that uses it as a metatable falls through to these methods, as SetMtLink does with
			// mtpUIBasicSprite.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L, -2);
			LuaDLL.lua_setfield(L, -2, "__index");
			LuaDLL.lua_setglobal(L, "mtpUISprite");
			// Pops the original method table, leaving the stack as Register found it.
			LuaDLL.lua_pop(L, 1);
		}
		public static void SetMtLink(IntPtr L)
		{
			// Reads the global mtUISprite, so Register must have run first; the global
			// mtpUIBasicSprite must also exist already.
			LuaDLL.lua_getglobal(L, "mtUISprite");
			LuaDLL.lua_getglobal(L, "mtpUIBasicSprite");
			// Sets mtpUIBasicSprite as the metatable of the method table and pops it. A name not
			// found here is then looked up through mtpUIBasicSprite's __index.
			LuaDLL.lua_setmetatable(L, -2);
			// Creates the class table, which gets a name field of UISprite and a __gc field bound
			// to LuaStatic.GameObjectGC.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L, "UISprite");
			LuaDLL.lua_setfield(L, -2, "name");
			LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
			LuaDLL.lua_setfield(L, -2, "__gc");
			LuaDLL.lua_newtable(L);
			// The stack now holds the method table, class table, empty table and createcstable.
			// Each pushvalue -4 copies the next of the three tables, because each push shifts the
			// indices by one, so the call receives them in that order.
			LuaDLL.lua_getglobal(L, "createcstable");
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			LuaDLL.lua_pushvalue(L, -4);
			// Calls createcstable in protected mode with three arguments and no results, leaving
			// the three tables below it.
			LuaDLL.lua_pcall(L, 3, 0, 0);
			// The table at the top becomes the class table's metatable and is popped. setglobal
			// then publishes the class table as UISprite.
			LuaDLL.lua_setmetatable(L, -2);
			LuaDLL.lua_setglobal(L, "UISprite");
			// Pops the method table pushed at the start, so the stack ends balanced.
			LuaDLL.lua_pop(L, 1);
		}
	}
}
