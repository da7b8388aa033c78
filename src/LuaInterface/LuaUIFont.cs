/*
 * Exposes a UIFont's properties and methods to Lua as C callbacks. Every callback except
 * CheckIfRelated and get_isnil takes the font from stack slot 1 through Funcs.GetObj and raises a
 * Lua error when that slot is not a UIFont. Getters push one value and return 1; setters read slot
 * 2 and return 0. Register collects all callbacks into one table, published as global mtUIFont,
 * plus a proxy mtpUIFont whose __index is that table. SetMtLink must run after Register and after
 * the MonoBehaviour binding has published mtpMonoBehaviour, since it chains mtUIFont to that proxy
 * and builds the global UIFont through createcstable.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
namespace LuaInterface
{
public class LuaUIFont
{
	/// <summary>
	/// Refers to the same dictionary instance as LuaStatic.objs, not a copy, so entries added
	/// elsewhere are visible here; get_isnil looks up Lua userdata addresses in it.
	/// </summary>
	public static readonly Dictionary<Int64, System.Object> objs = LuaStatic.objs;
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_bmFont(IntPtr L)
	{
		// Using as rather than a cast means an object of another class yields null just like a
		// failed lookup, so both take the error path below instead of throwing
		// InvalidCastException.
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			// The same guard opens every instance callback in the class: LuaStatic.traceback
			// receives the message, then lua_error raises a Lua error instead of producing a
			// result.
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Null and non-null values go through the same push helper, differing only in the class
		// name string; a null field gets an empty name.
		if(null == obj.bmFont) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.bmFont, "BMFont");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_bmFont(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// Lua nil clears the reference. Any other value is fetched and cast directly to BMFont, so
		// a value of another type throws InvalidCastException instead of reaching the lua_error
		// path used for slot 1. set_atlas, set_material, set_replacement and set_dynamicFont
		// follow this same pattern.
		if(!LuaDLL.lua_isnil(L, 2)) 
		{
			obj.bmFont = (BMFont)Funcs.GetObj(L, 2);
		}
		else 
		{
			obj.bmFont = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_texWidth(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushinteger(L, (obj.texWidth));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_texWidth(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// lua_tointeger yields 0 for a value that is neither a number nor a numeric string, so
		// passing nil or a table sets the width to 0 rather than raising an error.
		obj.texWidth = (System.Int32)LuaDLL.lua_tointeger(L, 2);
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_texHeight(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushinteger(L, (obj.texHeight));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_texHeight(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// Same conversion as set_texWidth: a non-numeric argument becomes 0.
		obj.texHeight = (System.Int32)LuaDLL.lua_tointeger(L, 2);
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_hasSymbols(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// Only a getter is registered for hasSymbols, so Lua can read it but not assign it;
		// symbols, premultipliedAlphaShader, packedFontShader, texture, isValid, sprite and
		// isDynamic are read-only in the same way.
		LuaDLL.lua_pushboolean(L, obj.hasSymbols);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_symbols(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// ret is the 1-based Lua array index; it is incremented before each use, so the first
		// symbol lands at index 1.
		Int32 ret = 0;
		// The result table sits beneath every value pushed in the loop; an empty symbols list
		// returns it empty.
		LuaDLL.lua_newtable(L);
		foreach (var itor in obj.symbols)
		{
			// A null entry is pushed through addGameObject2Lua with an empty class name and still
			// consumes an index.
			if(null == itor) 
			{
				LuaStatic.addGameObject2Lua(L, null, string.Empty);
			}
			else 
			{
				LuaStatic.addGameObject2Lua(L, itor, "BMSymbol");
			}
			
			ret++;
			// After the key is pushed the stack holds table, value, key. lua_insert(-2) reorders
			// this to table, key, value, so lua_settable(-3) can store table[key] = value and pop
			// both, leaving only the table. For two symbols this yields {[1]=first, [2]=second}.
			LuaDLL.lua_pushnumber(L, ret);
			LuaDLL.lua_insert(L, -2);
			LuaDLL.lua_settable(L, -3);
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_atlas(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		// The atlas, material, replacement and dynamicFont getters mirror get_bmFont, differing
		// only in the class name string passed for the wrapper.
		if(null == obj.atlas) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.atlas, "UIAtlas");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_atlas(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(!LuaDLL.lua_isnil(L, 2)) 
		{
			obj.atlas = (UIAtlas)Funcs.GetObj(L, 2);
		}
		else 
		{
			obj.atlas = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_material(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(null == obj.material) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.material, "Material");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_material(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(!LuaDLL.lua_isnil(L, 2)) 
		{
			obj.material = (Material)Funcs.GetObj(L, 2);
		}
		else 
		{
			obj.material = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_premultipliedAlphaShader(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushboolean(L, obj.premultipliedAlphaShader);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_packedFontShader(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushboolean(L, obj.packedFontShader);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_texture(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(null == obj.texture) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.texture, "Texture2D");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_uvRect(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// The Lua form of the Rect is decided by LuaStatic.WriteRectToLua. set_uvRect reads it
		// back with ReadRectFromLua, so the two helpers must agree on the layout for a round trip
		// to work.
		LuaStatic.WriteRectToLua(L,(obj.uvRect));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_uvRect(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		Rect v;
		v = new Rect();
		v = LuaStatic.ReadRectFromLua(L, 2);
		obj.uvRect = v;
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_spriteName(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushstring(L, obj.spriteName);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_spriteName(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// Whatever lua_tostring returns for slot 2 is stored unchanged.
		obj.spriteName = LuaDLL.lua_tostring(L, 2);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_isValid(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushboolean(L, obj.isValid);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_size(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushinteger(L, (obj.size));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_size(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// size and defaultSize use the same integer read as set_texWidth, so a non-numeric
		// argument stores 0.
		obj.size = (System.Int32)LuaDLL.lua_tointeger(L, 2);
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_defaultSize(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushinteger(L, (obj.defaultSize));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_defaultSize(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		obj.defaultSize = (System.Int32)LuaDLL.lua_tointeger(L, 2);
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_sprite(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(null == obj.sprite) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.sprite, "UISpriteData");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_replacement(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(null == obj.replacement) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.replacement, "UIFont");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_replacement(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(!LuaDLL.lua_isnil(L, 2)) 
		{
			obj.replacement = (UIFont)Funcs.GetObj(L, 2);
		}
		else 
		{
			obj.replacement = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_isDynamic(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		LuaDLL.lua_pushboolean(L, obj.isDynamic);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_dynamicFont(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(null == obj.dynamicFont) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, obj.dynamicFont, "Font");
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_dynamicFont(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		if(!LuaDLL.lua_isnil(L, 2)) 
		{
			obj.dynamicFont = (Font)Funcs.GetObj(L, 2);
		}
		else 
		{
			obj.dynamicFont = null;
		}
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_dynamicFontStyle(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// The FontStyle enum crosses to Lua as its underlying integer value, so scripts compare it
		// against numbers rather than names.
		LuaDLL.lua_pushinteger(L, (Int32)(obj.dynamicFontStyle));
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 set_dynamicFontStyle(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// The integer is cast straight to FontStyle. C# enum casts accept any integer, so an
		// out-of-range number reaches the setter as an undefined style value, and a non-number
		// becomes 0.
		obj.dynamicFontStyle = (FontStyle)LuaDLL.lua_tointeger(L, 2);
		
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 MarkAsChanged(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// MarkAsChanged and UpdateUVRect call straight through to the font and push nothing, so
		// their Lua calls return no values.
		obj.MarkAsChanged();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 UpdateUVRect(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		obj.UpdateUVRect();
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 MatchSymbol(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		// Arguments map by stack position: slot 2 is the text, and slots 3 and 4 are the second
		// and third MatchSymbol arguments. Missing integers read as 0.
		System.String param0 = null;
		param0 = LuaDLL.lua_tostring(L, 2);
		System.Int32 param1 = 0;
		param1 = (System.Int32)LuaDLL.lua_tointeger(L, 3);
		System.Int32 param2 = 0;
		param2 = (System.Int32)LuaDLL.lua_tointeger(L, 4);
		
		BMSymbol symbol = obj.MatchSymbol(param0, param1, param2);
		// The wrapper's class name defaults to the runtime type name of the returned symbol, and a
		// fifth argument overrides it. lua_isstring is also true for numbers, so a numeric fifth
		// argument is converted to its string form and used as the name.
		string classname = (null == symbol) ? string.Empty : symbol.GetType().Name;
		if (LuaDLL.lua_isstring(L, 5))
		{
			classname = LuaDLL.lua_tostring(L, 5);
		}
		if(null == symbol) 
		{
			LuaStatic.addGameObject2Lua(L, null, string.Empty);
		}
		else 
		{
			LuaStatic.addGameObject2Lua(L, symbol, classname);
		}
		
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 AddSymbol(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		System.String param0 = null;
		// Slots 2 and 3 are passed in order as the two AddSymbol strings.
		param0 = LuaDLL.lua_tostring(L, 2);
		System.String param1 = null;
		param1 = LuaDLL.lua_tostring(L, 3);
		
		obj.AddSymbol(param0, param1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 RemoveSymbol(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		System.String param0 = null;
		param0 = LuaDLL.lua_tostring(L, 2);
		
		obj.RemoveSymbol(param0);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 RenameSymbol(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		System.String param0 = null;
		// Slot 2 becomes the first RenameSymbol argument and slot 3 the second, in the same order
		// as the C# call.
		param0 = LuaDLL.lua_tostring(L, 2);
		System.String param1 = null;
		param1 = LuaDLL.lua_tostring(L, 3);
		
		obj.RenameSymbol(param0, param1);
		return 0;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 UsesSprite(IntPtr L)
	{
		UIFont obj = Funcs.GetObj(L, 1) as UIFont;
		if(obj == null)
		{
			LuaStatic.traceback(L, "nullobj call");
			LuaDLL.lua_error(L);
			return 1;
		}
		
		System.String param0 = null;
		param0 = LuaDLL.lua_tostring(L, 2);
		
		// The boolean answer is pushed as the single Lua result.
		Boolean symbol = obj.UsesSprite(param0);
		LuaDLL.lua_pushboolean(L, symbol);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 CheckIfRelated(IntPtr L)
	{ 
		// CheckIfRelated is static on UIFont, so there is no self guard. Both slots are arguments:
		// nil becomes null, and anything else is cast to UIFont, which throws InvalidCastException
		// for another type.
		UIFont param0;
		if(!LuaDLL.lua_isnil(L,1)) 
		{
			param0 = (UIFont)Funcs.GetObj(L, 1);
		}
		else 
		{
			param0 = null;
		}
		UIFont param1;
		if(!LuaDLL.lua_isnil(L,2)) 
		{
			param1 = (UIFont)Funcs.GetObj(L, 2);
		}
		else 
		{
			param1 = null;
		}
		
		Boolean symbol = UIFont.CheckIfRelated(param0,param1);
		LuaDLL.lua_pushboolean(L, symbol);
		return 1;
	}
	[MonoPInvokeCallback(typeof(lua_CFunction))]
	public static Int32 get_isnil(IntPtr L)
	{
		// The userdata address in slot 1 is the key into objs. The result is true when the address
		// is not registered; otherwise it is true only when the stored value compares equal to
		// null. A missing object never raises a Lua error here, unlike the instance callbacks.
		IntPtr userData = LuaDLL.lua_touserdata(L, 1);
		UIFont obj = null;
		System.Object t = null;
		if (objs.TryGetValue(userData.ToInt64(), out t))
 		{
			obj = (UIFont)t;
 			LuaDLL.lua_pushboolean(L, null == obj);
 		}
 		else 
 		{
 			LuaDLL.lua_pushboolean(L, true);
 		}
		return 1;
	}
	public static void Register(IntPtr L)
	{	
        // The method table stays just below each pushed function, so lua_setfield(L, -2, name)
        // stores the function under the name scripts call and pops it, returning the table to the
        // top.
        LuaDLL.lua_newtable(L); 
		
		LuaDLL.lua_pushstdcallcfunction(L, get_bmFont);
        LuaDLL.lua_setfield(L, -2, "get_bmFont");
		LuaDLL.lua_pushstdcallcfunction(L, set_bmFont);
        LuaDLL.lua_setfield(L, -2, "set_bmFont");
		LuaDLL.lua_pushstdcallcfunction(L, get_texWidth);
        LuaDLL.lua_setfield(L, -2, "get_texWidth");
		LuaDLL.lua_pushstdcallcfunction(L, set_texWidth);
        LuaDLL.lua_setfield(L, -2, "set_texWidth");
		LuaDLL.lua_pushstdcallcfunction(L, get_texHeight);
        LuaDLL.lua_setfield(L, -2, "get_texHeight");
		LuaDLL.lua_pushstdcallcfunction(L, set_texHeight);
        LuaDLL.lua_setfield(L, -2, "set_texHeight");
		LuaDLL.lua_pushstdcallcfunction(L, get_hasSymbols);
        LuaDLL.lua_setfield(L, -2, "get_hasSymbols");
		LuaDLL.lua_pushstdcallcfunction(L, get_symbols);
        LuaDLL.lua_setfield(L, -2, "get_symbols");
		LuaDLL.lua_pushstdcallcfunction(L, get_atlas);
        LuaDLL.lua_setfield(L, -2, "get_atlas");
		LuaDLL.lua_pushstdcallcfunction(L, set_atlas);
        LuaDLL.lua_setfield(L, -2, "set_atlas");
		LuaDLL.lua_pushstdcallcfunction(L, get_material);
        LuaDLL.lua_setfield(L, -2, "get_material");
		LuaDLL.lua_pushstdcallcfunction(L, set_material);
        LuaDLL.lua_setfield(L, -2, "set_material");
		LuaDLL.lua_pushstdcallcfunction(L, get_premultipliedAlphaShader);
        LuaDLL.lua_setfield(L, -2, "get_premultipliedAlphaShader");
		LuaDLL.lua_pushstdcallcfunction(L, get_packedFontShader);
        LuaDLL.lua_setfield(L, -2, "get_packedFontShader");
		LuaDLL.lua_pushstdcallcfunction(L, get_texture);
        LuaDLL.lua_setfield(L, -2, "get_texture");
		LuaDLL.lua_pushstdcallcfunction(L, get_uvRect);
        LuaDLL.lua_setfield(L, -2, "get_uvRect");
		LuaDLL.lua_pushstdcallcfunction(L, set_uvRect);
        LuaDLL.lua_setfield(L, -2, "set_uvRect");
		LuaDLL.lua_pushstdcallcfunction(L, get_spriteName);
        LuaDLL.lua_setfield(L, -2, "get_spriteName");
		LuaDLL.lua_pushstdcallcfunction(L, set_spriteName);
        LuaDLL.lua_setfield(L, -2, "set_spriteName");
		LuaDLL.lua_pushstdcallcfunction(L, get_isValid);
        LuaDLL.lua_setfield(L, -2, "get_isValid");
		LuaDLL.lua_pushstdcallcfunction(L, get_size);
        LuaDLL.lua_setfield(L, -2, "get_size");
		LuaDLL.lua_pushstdcallcfunction(L, set_size);
        LuaDLL.lua_setfield(L, -2, "set_size");
		LuaDLL.lua_pushstdcallcfunction(L, get_defaultSize);
        LuaDLL.lua_setfield(L, -2, "get_defaultSize");
		LuaDLL.lua_pushstdcallcfunction(L, set_defaultSize);
        LuaDLL.lua_setfield(L, -2, "set_defaultSize");
		LuaDLL.lua_pushstdcallcfunction(L, get_sprite);
        LuaDLL.lua_setfield(L, -2, "get_sprite");
		LuaDLL.lua_pushstdcallcfunction(L, get_replacement);
        LuaDLL.lua_setfield(L, -2, "get_replacement");
		LuaDLL.lua_pushstdcallcfunction(L, set_replacement);
        LuaDLL.lua_setfield(L, -2, "set_replacement");
		LuaDLL.lua_pushstdcallcfunction(L, get_isDynamic);
        LuaDLL.lua_setfield(L, -2, "get_isDynamic");
		LuaDLL.lua_pushstdcallcfunction(L, get_dynamicFont);
        LuaDLL.lua_setfield(L, -2, "get_dynamicFont");
		LuaDLL.lua_pushstdcallcfunction(L, set_dynamicFont);
        LuaDLL.lua_setfield(L, -2, "set_dynamicFont");
		LuaDLL.lua_pushstdcallcfunction(L, get_dynamicFontStyle);
        LuaDLL.lua_setfield(L, -2, "get_dynamicFontStyle");
		LuaDLL.lua_pushstdcallcfunction(L, set_dynamicFontStyle);
        LuaDLL.lua_setfield(L, -2, "set_dynamicFontStyle");
		LuaDLL.lua_pushstdcallcfunction(L, MarkAsChanged);
        LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
		LuaDLL.lua_pushstdcallcfunction(L, UpdateUVRect);
        LuaDLL.lua_setfield(L, -2, "UpdateUVRect");
		LuaDLL.lua_pushstdcallcfunction(L, MatchSymbol);
        LuaDLL.lua_setfield(L, -2, "MatchSymbol");
		LuaDLL.lua_pushstdcallcfunction(L, AddSymbol);
        LuaDLL.lua_setfield(L, -2, "AddSymbol");
		LuaDLL.lua_pushstdcallcfunction(L, RemoveSymbol);
        LuaDLL.lua_setfield(L, -2, "RemoveSymbol");
		LuaDLL.lua_pushstdcallcfunction(L, RenameSymbol);
        LuaDLL.lua_setfield(L, -2, "RenameSymbol");
		LuaDLL.lua_pushstdcallcfunction(L, UsesSprite);
        LuaDLL.lua_setfield(L, -2, "UsesSprite");
		LuaDLL.lua_pushstdcallcfunction(L, CheckIfRelated);
        LuaDLL.lua_setfield(L, -2, "CheckIfRelated");
		LuaDLL.lua_pushstdcallcfunction(L, get_isnil);
        LuaDLL.lua_setfield(L, -2, "get_isnil");
		// The unbind entry does not point into this class; it maps to
		// LuaStatic.removeGameObjectFrameCache.
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.removeGameObjectFrameCache);
        LuaDLL.lua_setfield(L, -2, "unbind");
		// Duplicating the table first lets lua_setglobal consume the copy while the original stays
		// on the stack for building the proxy.
		LuaDLL.lua_pushvalue(L, -1);
		LuaDLL.lua_setglobal(L, "mtUIFont");
		
		// The proxy's __index is set to the method table copied from -2, so any value whose
		// metatable is mtpUIFont resolves missing keys through mtUIFont. lua_setglobal pops the
		// proxy, and the final pop removes the method table, leaving the stack as it was on entry.
		LuaDLL.lua_newtable(L);		
		LuaDLL.lua_pushvalue(L, -2);
		LuaDLL.lua_setfield(L, -2, "__index");
		LuaDLL.lua_setglobal(L, "mtpUIFont");		
		LuaDLL.lua_pop(L, 1);
	}
	public static void SetMtLink(IntPtr L)
	{
		// Making mtpMonoBehaviour the metatable of mtUIFont means a name not found in the UIFont
		// table is looked up through the MonoBehaviour proxy's __index. If that global is not yet
		// set, nil is pushed and no chain is made.
		LuaDLL.lua_getglobal(L, "mtUIFont");
		LuaDLL.lua_getglobal(L, "mtpMonoBehaviour");
		LuaDLL.lua_setmetatable(L, -2);

		// This new table T1 becomes the global UIFont; it carries a name field and a __gc field
		// set to LuaStatic.GameObjectGC.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_pushstring(L, "UIFont");
		LuaDLL.lua_setfield(L, -2, "name");
		LuaDLL.lua_pushstdcallcfunction(L, LuaStatic.GameObjectGC);
		LuaDLL.lua_setfield(L, -2, "__gc");
		// T2 starts empty and ends up as T1's metatable.
		LuaDLL.lua_newtable(L);
		LuaDLL.lua_getglobal(L, "createcstable");
		// The stack is now mtUIFont, T1, T2, createcstable. Each pushvalue(-4) copies the entry
		// four below the top, and every push shifts that position by one. The three copies are
		// therefore mtUIFont, T1 and T2, passed in that order to createcstable, which the pcall
		// calls without results.
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pushvalue(L, -4);
		LuaDLL.lua_pcall(L, 3, 0, 0);
		// lua_setmetatable pops T2 and makes it T1's metatable. lua_setglobal then pops T1 as
		// UIFont, and the last pop removes mtUIFont, restoring the stack.
		LuaDLL.lua_setmetatable(L, -2);
		LuaDLL.lua_setglobal(L, "UIFont");
		LuaDLL.lua_pop(L, 1);
	}	
}
}
