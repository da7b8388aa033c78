/*
 * Exposes the UIInput component to Lua as C callbacks that read arguments from the Lua stack and
 * push results back. Instance callbacks take the target from stack slot 1 and any new value from
 * slot 2; static ones (current, selection) take the value from slot 1. Getters push one value and
 * return 1, setters and void methods return 0. Register collects every callback into one table and
 * publishes it as the global mtUIInput, plus a wrapper mtpUIInput whose __index is that table.
 * SetMtLink reads those globals back, so it must run after Register, and it also needs
 * mtpMonoBehaviour and createcstable to exist as globals already.
 */
using System;
namespace LuaInterface
{
	public class LuaUIInput
	{
		/// <summary>
		/// Refers to the same dictionary object as LuaStatic.objs, keyed by a userdata address
		/// widened to long; get_isnil is the only reader in this class.
		/// </summary>
		public static readonly System.Collections.Generic.Dictionary<long,object> objs = LuaStatic.objs;
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_current(IntPtr L)
		{
			if (UIInput.current==null)
            {
                LuaStatic.addGameObject2Lua(L,null,string.Empty);
            }
			else
			{
		
				LuaStatic.addGameObject2Lua(L,UIInput.current,"UIInput");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_current(IntPtr L)
		{
			if (!LuaDLL.lua_isnil(L,1))
			{
				UIInput.current=(UIInput)Funcs.GetObj(L,1);
			}
			else
			{
				UIInput.current=null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selection(IntPtr L)
		{
			if (UIInput.selection== null)
			{
                LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,UIInput.selection,"UIInput");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selection(IntPtr L)
		{
			if (!LuaDLL.lua_isnil(L,1))
			{
				UIInput.selection=(UIInput)Funcs.GetObj(L,1);
			}
			else
			{
				UIInput.selection=null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_label(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// A null label is pushed with an empty type name, matching how the static getters
			// report an absent object.
			if (obj.label== null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,obj.label,"UILabel");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_label(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 holds the new value; nil clears the label, and any other value must unwrap to
			// a UILabel or the cast throws.
			if (!LuaDLL.lua_isnil(L,2))
			{
				obj.label=(UILabel)Funcs.GetObj(L,2);
			}
			else
			{
				obj.label=null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_inputType(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Enums cross into Lua as their integer values, so Lua scripts compare against
			// numbers, not names.
			LuaDLL.lua_pushinteger(L,(int)obj.inputType);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_inputType(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The number is cast straight to the enum with no range check, because C# enum casts
			// never validate; 99 is stored as (UIInput.InputType)99.
			obj.inputType=(UIInput.InputType)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_keyboardType(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,(int)obj.keyboardType);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_keyboardType(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Like set_inputType, an integer outside the defined KeyboardType members is stored
			// unchanged.
			obj.keyboardType=(UIInput.KeyboardType)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_hideInput(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.hideInput);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_hideInput(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// lua_toboolean follows Lua truthiness: only nil and false give false, so passing 0
			// sets hideInput to true.
			obj.hideInput=LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_validation(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,(int)obj.validation);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_validation(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Validation is stored from a raw integer with no check, exactly as inputType is.
			obj.validation=(UIInput.Validation)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_characterLimit(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,obj.characterLimit);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_characterLimit(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The integer from slot 2 goes through an explicit int cast before it is stored.
			obj.characterLimit=(int)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_savedAs(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,obj.savedAs);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_savedAs(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The string from slot 2 is assigned as returned by lua_tostring, with no conversion
			// of its own.
			obj.savedAs=(string)LuaDLL.lua_tostring(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selectOnTab(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (obj.selectOnTab== null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
				// selectOnTab is a GameObject, so it is tagged "GameObject" rather than "UIInput".
				LuaStatic.addGameObject2Lua(L,obj.selectOnTab,"GameObject");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selectOnTab(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
			{
				// Only a wrapped GameObject is accepted here; nil clears the target.
				obj.selectOnTab=(UnityEngine.GameObject)Funcs.GetObj(L,2);
			}
			else
			{
				obj.selectOnTab=null;
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_activeTextColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Color is a value type and can never be null, so unlike the object getters there is
			// no empty-type branch.
			LuaStatic.addGameObject2Lua(L,obj.activeTextColor,"Color");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_activeTextColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
			{
				// This is an unboxing cast, so slot 2 must wrap exactly a UnityEngine.Color.
				obj.activeTextColor=(UnityEngine.Color)Funcs.GetObj(L,2);
			}
			else
			{
				// Nil resets the color to default(Color), with all four components 0 (transparent
				// black), because a struct cannot hold null.
				obj.activeTextColor=default(UnityEngine.Color);
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_caretColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L,obj.caretColor,"Color");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_caretColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
			{
				// Same nil-to-default rule as activeTextColor.
				obj.caretColor=(UnityEngine.Color)Funcs.GetObj(L,2);
			}
			else
			{
				obj.caretColor=default(UnityEngine.Color);
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selectionColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaStatic.addGameObject2Lua(L,obj.selectionColor,"Color");
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selectionColor(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (!LuaDLL.lua_isnil(L,2))
			{
				// Same nil-to-default rule as activeTextColor.
				obj.selectionColor=(UnityEngine.Color)Funcs.GetObj(L,2);
			}
			else
			{
				obj.selectionColor=default(UnityEngine.Color);
			}
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_defaultText(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,obj.defaultText);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_defaultText(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The placeholder text is set from the slot-2 string just as savedAs is.
			obj.defaultText=(string)LuaDLL.lua_tostring(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_inputShouldBeHidden(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.inputShouldBeHidden);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_value(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushstring(L,obj.value);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_value(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Assigns the property, so any logic in UIInput's value setter runs as it would from
			// C#.
			obj.value=(string)LuaDLL.lua_tostring(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selected(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.selected);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selected(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.selected=LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isSelected(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.isSelected);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_isSelected(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.isSelected=LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_cursorPosition(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,obj.cursorPosition);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_cursorPosition(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The position is taken from slot 2 as an integer and cast to int without clamping.
			obj.cursorPosition=(int)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selectionStart(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,obj.selectionStart);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selectionStart(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// No ordering is enforced against selectionEnd; each end is set on its own.
			obj.selectionStart=(int)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_selectionEnd(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushinteger(L,obj.selectionEnd);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_selectionEnd(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.selectionEnd=(int)LuaDLL.lua_tointeger(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_caret(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			if (obj.caret== null)
			{
				LuaStatic.addGameObject2Lua(L,null,string.Empty);
			}
			else
			{
				LuaStatic.addGameObject2Lua(L,obj.caret,"UITexture");
			}
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isFull(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			LuaDLL.lua_pushboolean(L,obj.isFull);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int set_isFull(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// The slot-2 truthiness rules of lua_toboolean apply here too.
			obj.isFull=LuaDLL.lua_toboolean(L,2);
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Validate(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Slot 2 is the text to check; UIInput.Validate's string result is pushed back as the
			// single return value.
			string arg0=null;
			arg0=LuaDLL.lua_tostring(L,2);
			string o=obj.Validate(arg0);
			LuaDLL.lua_pushstring(L,o);
			return 1;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int Submit(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Void method: nothing is pushed and 0 results are reported.
			obj.Submit();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int UpdateLabel(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			// Takes no arguments beyond self and returns nothing to Lua.
			obj.UpdateLabel();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int RemoveFocus(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.RemoveFocus();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int SaveValue(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.SaveValue();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int LoadValue(IntPtr L)
		{
			UIInput obj=Funcs.GetObj(L,1) as UIInput;
				
			if(obj==null)
			{
				LuaStatic.traceback(L,"nullobj call");
				LuaDLL.lua_error(L);
				return 1;
			}
			obj.LoadValue();
			return 0;
		}
		[MonoPInvokeCallbackAttribute(typeof(lua_CFunction))]
		public static int get_isnil(IntPtr L)
		{
			IntPtr udata=LuaDLL.lua_touserdata(L,1);
			UIInput obj=null;
			object o=null;
			if (objs.TryGetValue(udata.ToInt64(), out o))
			{
				// A hard cast, so an entry under this key that is not a UIInput throws
				// InvalidCastException.
				obj=(UIInput)o;
				LuaDLL.lua_pushboolean(L,obj==null);
			}
			else
			{
				LuaDLL.lua_pushboolean(L,true);
			}
			return 1;
		}
		public static void Register(IntPtr L)
		{
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstdcallcfunction(L,get_current);
			LuaDLL.lua_setfield(L,-2,"get_current");
			LuaDLL.lua_pushstdcallcfunction(L,set_current);
			LuaDLL.lua_setfield(L,-2,"set_current");
			LuaDLL.lua_pushstdcallcfunction(L,get_selection);
			LuaDLL.lua_setfield(L,-2,"get_selection");
			LuaDLL.lua_pushstdcallcfunction(L,set_selection);
			LuaDLL.lua_setfield(L,-2,"set_selection");
			LuaDLL.lua_pushstdcallcfunction(L,get_label);
			LuaDLL.lua_setfield(L,-2,"get_label");
			LuaDLL.lua_pushstdcallcfunction(L,set_label);
			LuaDLL.lua_setfield(L,-2,"set_label");
			LuaDLL.lua_pushstdcallcfunction(L,get_inputType);
			LuaDLL.lua_setfield(L,-2,"get_inputType");
			LuaDLL.lua_pushstdcallcfunction(L,set_inputType);
			LuaDLL.lua_setfield(L,-2,"set_inputType");
			LuaDLL.lua_pushstdcallcfunction(L,get_keyboardType);
			LuaDLL.lua_setfield(L,-2,"get_keyboardType");
			LuaDLL.lua_pushstdcallcfunction(L,set_keyboardType);
			LuaDLL.lua_setfield(L,-2,"set_keyboardType");
			LuaDLL.lua_pushstdcallcfunction(L,get_hideInput);
			LuaDLL.lua_setfield(L,-2,"get_hideInput");
			LuaDLL.lua_pushstdcallcfunction(L,set_hideInput);
			LuaDLL.lua_setfield(L,-2,"set_hideInput");
			LuaDLL.lua_pushstdcallcfunction(L,get_validation);
			LuaDLL.lua_setfield(L,-2,"get_validation");
			LuaDLL.lua_pushstdcallcfunction(L,set_validation);
			LuaDLL.lua_setfield(L,-2,"set_validation");
			LuaDLL.lua_pushstdcallcfunction(L,get_characterLimit);
			LuaDLL.lua_setfield(L,-2,"get_characterLimit");
			LuaDLL.lua_pushstdcallcfunction(L,set_characterLimit);
			LuaDLL.lua_setfield(L,-2,"set_characterLimit");
			LuaDLL.lua_pushstdcallcfunction(L,get_savedAs);
			LuaDLL.lua_setfield(L,-2,"get_savedAs");
			LuaDLL.lua_pushstdcallcfunction(L,set_savedAs);
			LuaDLL.lua_setfield(L,-2,"set_savedAs");
			LuaDLL.lua_pushstdcallcfunction(L,get_selectOnTab);
			LuaDLL.lua_setfield(L,-2,"get_selectOnTab");
			LuaDLL.lua_pushstdcallcfunction(L,set_selectOnTab);
			LuaDLL.lua_setfield(L,-2,"set_selectOnTab");
			LuaDLL.lua_pushstdcallcfunction(L,get_activeTextColor);
			LuaDLL.lua_setfield(L,-2,"get_activeTextColor");
			LuaDLL.lua_pushstdcallcfunction(L,set_activeTextColor);
			LuaDLL.lua_setfield(L,-2,"set_activeTextColor");
			LuaDLL.lua_pushstdcallcfunction(L,get_caretColor);
			LuaDLL.lua_setfield(L,-2,"get_caretColor");
			LuaDLL.lua_pushstdcallcfunction(L,set_caretColor);
			LuaDLL.lua_setfield(L,-2,"set_caretColor");
			LuaDLL.lua_pushstdcallcfunction(L,get_selectionColor);
			LuaDLL.lua_setfield(L,-2,"get_selectionColor");
			LuaDLL.lua_pushstdcallcfunction(L,set_selectionColor);
			LuaDLL.lua_setfield(L,-2,"set_selectionColor");
			LuaDLL.lua_pushstdcallcfunction(L,get_defaultText);
			LuaDLL.lua_setfield(L,-2,"get_defaultText");
			LuaDLL.lua_pushstdcallcfunction(L,set_defaultText);
			LuaDLL.lua_setfield(L,-2,"set_defaultText");
			LuaDLL.lua_pushstdcallcfunction(L,get_inputShouldBeHidden);
			LuaDLL.lua_setfield(L,-2,"get_inputShouldBeHidden");
			LuaDLL.lua_pushstdcallcfunction(L,get_value);
			LuaDLL.lua_setfield(L,-2,"get_value");
			LuaDLL.lua_pushstdcallcfunction(L,set_value);
			LuaDLL.lua_setfield(L,-2,"set_value");
			LuaDLL.lua_pushstdcallcfunction(L,get_selected);
			LuaDLL.lua_setfield(L,-2,"get_selected");
			LuaDLL.lua_pushstdcallcfunction(L,set_selected);
			LuaDLL.lua_setfield(L,-2,"set_selected");
			LuaDLL.lua_pushstdcallcfunction(L,get_isSelected);
			LuaDLL.lua_setfield(L,-2,"get_isSelected");
			LuaDLL.lua_pushstdcallcfunction(L,set_isSelected);
			LuaDLL.lua_setfield(L,-2,"set_isSelected");
			LuaDLL.lua_pushstdcallcfunction(L,get_cursorPosition);
			LuaDLL.lua_setfield(L,-2,"get_cursorPosition");
			LuaDLL.lua_pushstdcallcfunction(L,set_cursorPosition);
			LuaDLL.lua_setfield(L,-2,"set_cursorPosition");
			LuaDLL.lua_pushstdcallcfunction(L,get_selectionStart);
			LuaDLL.lua_setfield(L,-2,"get_selectionStart");
			LuaDLL.lua_pushstdcallcfunction(L,set_selectionStart);
			LuaDLL.lua_setfield(L,-2,"set_selectionStart");
			LuaDLL.lua_pushstdcallcfunction(L,get_selectionEnd);
			LuaDLL.lua_setfield(L,-2,"get_selectionEnd");
			LuaDLL.lua_pushstdcallcfunction(L,set_selectionEnd);
			LuaDLL.lua_setfield(L,-2,"set_selectionEnd");
			LuaDLL.lua_pushstdcallcfunction(L,get_caret);
			LuaDLL.lua_setfield(L,-2,"get_caret");
			LuaDLL.lua_pushstdcallcfunction(L,get_isFull);
			LuaDLL.lua_setfield(L,-2,"get_isFull");
			LuaDLL.lua_pushstdcallcfunction(L,set_isFull);
			LuaDLL.lua_setfield(L,-2,"set_isFull");
			LuaDLL.lua_pushstdcallcfunction(L,Validate);
			LuaDLL.lua_setfield(L,-2,"Validate");
			LuaDLL.lua_pushstdcallcfunction(L,Submit);
			LuaDLL.lua_setfield(L,-2,"Submit");
			LuaDLL.lua_pushstdcallcfunction(L,UpdateLabel);
			LuaDLL.lua_setfield(L,-2,"UpdateLabel");
			LuaDLL.lua_pushstdcallcfunction(L,RemoveFocus);
			LuaDLL.lua_setfield(L,-2,"RemoveFocus");
			LuaDLL.lua_pushstdcallcfunction(L,SaveValue);
			LuaDLL.lua_setfield(L,-2,"SaveValue");
			LuaDLL.lua_pushstdcallcfunction(L,LoadValue);
			LuaDLL.lua_setfield(L,-2,"LoadValue");
			LuaDLL.lua_pushstdcallcfunction(L,get_isnil);
			LuaDLL.lua_setfield(L,-2,"get_isnil");
			// "unbind" maps to the shared LuaStatic cache-removal routine rather than a
			// UIInput-specific callback.
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.removeGameObjectFrameCache);
			LuaDLL.lua_setfield(L,-2,"unbind");
			// Duplicates the table so setglobal consumes the copy and the original stays on the
			// stack for the wrapper below.
			LuaDLL.lua_pushvalue(L,-1);
			LuaDLL.lua_setglobal(L,"mtUIInput");
			// Creates the wrapper, stores the method table as its __index and publishes it as
			// mtpUIInput; the final pop then removes the method table, leaving the stack as it was
			// on entry.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushvalue(L,-2);
			LuaDLL.lua_setfield(L,-2,"__index");
			LuaDLL.lua_setglobal(L,"mtpUIInput");
			LuaDLL.lua_pop(L,1);
		}
		public static void SetMtLink(IntPtr L)
		{
			LuaDLL.lua_getglobal(L,"mtUIInput");
			LuaDLL.lua_getglobal(L,"mtpMonoBehaviour");
			LuaDLL.lua_setmetatable(L,-2);
			// A new table gets name "UIInput" and a __gc handler using the shared GameObjectGC, so
			// the stack becomes [methods, typeTable].
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_pushstring(L,"UIInput");
			LuaDLL.lua_setfield(L,-2,"name");
			LuaDLL.lua_pushstdcallcfunction(L,LuaStatic.GameObjectGC);
			LuaDLL.lua_setfield(L,-2,"__gc");
			// Pushes a third empty table, then createcstable. Each pushvalue(-4) reaches past the
			// items pushed since, copying methods, typeTable and the new table in that order as
			// the three arguments. pcall then calls it with no results expected.
			LuaDLL.lua_newtable(L);
			LuaDLL.lua_getglobal(L,"createcstable");
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pushvalue(L,-4);
			LuaDLL.lua_pcall(L,3,0,0);
			// With [methods, typeTable, newTable] left, the new table becomes typeTable's
			// metatable. typeTable is then published as the global UIInput, and the pop removes
			// methods.
			LuaDLL.lua_setmetatable(L,-2);
			LuaDLL.lua_setglobal(L,"UIInput");
			LuaDLL.lua_pop(L,1);
		}
	}
}
