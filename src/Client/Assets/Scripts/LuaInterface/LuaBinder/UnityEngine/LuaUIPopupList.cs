/*
 * Exposes the properties of a UIPopupList object, plus its Close method, to Lua as C callbacks,
 * and builds the Lua tables that let scripts reach them. Every instance callback reads the target
 * object from stack slot 1 and raises a Lua error when it cannot be resolved. Getters then push
 * one value and return 1, and setters read slot 2 and return 0. Register must run first: it
 * collects all callbacks into a method table and publishes it as the globals mtUIPopupList and
 * mtpUIPopupList. SetMtLink then reads those globals back, together with mtpUIWidgetContainer, to
 * chain the lookup and create the global UIPopupList table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds only static members, so nothing here keeps per-instance state; the Lua state pointer
    /// passed into each callback carries all arguments and results.
    /// </summary>
    public class LuaUIPopupList
    {
        /// <summary>
        /// Refers to the same dictionary instance as LuaStatic.objs rather than a copy, so
        /// get_isnil sees every entry that LuaStatic adds or removes. Keys are userdata addresses
        /// converted to long.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// Getter for the ambigiousFont reference. A null reference is handed to addGameObject2Lua
        /// with an empty type name, and a live one is tagged "Object", so Lua receives the generic
        /// wrapper rather than a font-specific one.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ambigiousFont(IntPtr L)
        {
            // The `as` cast yields null both when slot 1 is nil or unknown and when it holds some
            // other type, so every such case takes the same "nullobj call" error path below.
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                // Attaches a traceback with the "nullobj call" message and raises it as a Lua
                // error, so the script sees a failure instead of a silent nil. Every instance
                // callback in this class repeats this guard.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (list.ambigiousFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, list.ambigiousFont, "Object");
            }
            return 1;
        }

        /// <summary>
        /// Setter that accepts nil in slot 2 to clear the reference.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ambigiousFont(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Unlike the `as` lookup of slot 1, this is a direct cast, so a non-nil value of a
                // type that is not a UnityEngine.Object throws InvalidCastException instead of
                // producing the nullobj error.
                list.ambigiousFont = (UnityEngine.Object) Funcs.GetObj(L, 2);
            }
            else
            {
                list.ambigiousFont = null;
            }
            return 0;
        }

        /// <summary>
        /// Read-only from Lua: Register adds no set_isOpen entry, so scripts can inspect the open
        /// state but cannot write it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isOpen(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, list.isOpen);
            return 1;
        }

        /// <summary>
        /// Pushes the value string as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_value(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, list.value);
            return 1;
        }

        /// <summary>
        /// Writes the value property from whatever lua_tostring returns for slot 2; a Lua number in
        /// that slot is converted to its string form by lua_tostring.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_value(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.value = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Exposes selectIndex as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_selectIndex(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, list.selectIndex);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_selectIndex(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_tointeger converts slot 2 to an integer, and nothing here checks the result
            // against the size of items; any range handling is left to the selectIndex property
            // itself.
            list.selectIndex = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Exposes the selection string, read and written the same way as value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_selection(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, list.selection);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_selection(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.selection = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Static accessor with no self argument: it reads UIPopupList.current rather than an
        /// instance, so it takes no object from slot 1 and has no nullobj guard.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_current(IntPtr L)
        {
            if (UIPopupList.current == null)
            {
                // A null current is passed with an empty type name; a live one is tagged
                // "UIPopupList" so Lua gets the full wrapper for this class.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, UIPopupList.current, "UIPopupList");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_current(IntPtr L)
        {
            // Because current is static, the new value sits in slot 1, not slot 2 as in the
            // instance setters. Nil in that slot clears current.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Direct cast, so a non-nil value of another type throws InvalidCastException
                // rather than being ignored.
                UIPopupList.current = (UIPopupList) Funcs.GetObj(L, 1);
            }
            else
            {
                UIPopupList.current = null;
            }
            return 0;
        }

        /// <summary>
        /// Atlas getter; a live atlas is tagged "UIAtlas" when handed to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_atlas(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (list.atlas == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, list.atlas, "UIAtlas");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_atlas(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil in slot 2 clears the atlas; any other value is cast straight to UIAtlas.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                list.atlas = (UIAtlas) Funcs.GetObj(L, 2);
            }
            else
            {
                list.atlas = null;
            }
            return 0;
        }

        /// <summary>
        /// The bitmap font and trueTypeFont pairs below follow the atlas pattern, with the type
        /// tags "UIFont" and "Font".
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (list.bitmapFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, list.bitmapFont, "UIFont");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                list.bitmapFont = (UIFont) Funcs.GetObj(L, 2);
            }
            else
            {
                list.bitmapFont = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_trueTypeFont(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (list.trueTypeFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, list.trueTypeFont, "Font");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_trueTypeFont(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // The cast to Font throws if slot 2 holds a non-nil object of another type.
                list.trueTypeFont = (Font) Funcs.GetObj(L, 2);
            }
            else
            {
                list.trueTypeFont = null;
            }
            return 0;
        }

        /// <summary>
        /// Exposes fontSize as a plain Lua integer, with no conversion in either direction.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontSize(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, list.fontSize);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontSize(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.fontSize = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Enums cross into Lua as their underlying integer. For example, UnityEngine
            // FontStyle.Bold is pushed as 1 and BoldAndItalic as 3.
            LuaDLL.lua_pushinteger(L, (int) list.fontStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer from slot 2 is cast back to FontStyle. C# allows any int in an enum
            // cast, so a value with no named member is stored unchanged.
            list.fontStyle = (FontStyle) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The backgroundSprite and highlightSprite pairs carry sprite names as strings, read and
        /// written the same way as value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_backgroundSprite(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, list.backgroundSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_backgroundSprite(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.backgroundSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_highlightSprite(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, list.highlightSprite);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_highlightSprite(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.highlightSprite = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// The position and alignment pairs use the same integer round trip as fontStyle, casting
        /// to UIPopupList.Position and NGUIText.Alignment on the way in.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_position(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) list.position);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_position(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No range check is made, so any integer from Lua becomes a Position value as-is.
            list.position = (UIPopupList.Position) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_alignment(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) list.alignment);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_alignment(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.alignment = (NGUIText.Alignment) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Copies the items list into a fresh 1-based Lua array table, which is left on the stack
        /// as the single result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_items(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Running count that becomes each element's Lua index, starting the first element at
            // key 1.
            int num = 0;
            LuaDLL.lua_newtable(L);
            using (List<string>.Enumerator enumerator = list.items.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string str = enumerator.Current;
                    // Each step pushes the string, then its index, then swaps them with
                    // lua_insert(-2) so the key lies below the value. lua_settable(-3) then stores
                    // table[key] = value and pops both. For example, items ["Red","Blue"] become
                    // {[1]="Red",[2]="Blue"}.
                    LuaDLL.lua_pushstring(L, str);
                    num++;
                    LuaDLL.lua_pushnumber(L, (double) num);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }
                return 1;
            }
        }

        /// <summary>
        /// Replaces the items list wholesale with the contents of the Lua array in slot 2; it does
        /// not merge with the previous items.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_items(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A new list is assigned before reading, so an empty Lua table leaves items empty
            // rather than unchanged.
            list.items = new List<string>();
            // The loop bound comes from lua_objlen, the table's border length. Entries after the
            // first nil gap are not guaranteed to be copied.
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                string item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                // After the key is pushed, -2 points at the table only when the table was the
                // topmost argument. The call must therefore pass exactly the object and the table;
                // an extra trailing argument would make this index something else.
                LuaDLL.lua_gettable(L, -2);
                item = LuaDLL.lua_tostring(L, -1);
                // Pops the fetched value so each pass leaves the stack as it found it, which keeps
                // the -2 index valid on the next iteration.
                LuaDLL.lua_pop(L, 1);
                list.items.Add(item);
            }
            return 0;
        }

        /// <summary>
        /// padding is written and read through LuaStatic's Vector2 helpers instead of
        /// addGameObject2Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_padding(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, list.padding);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_padding(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The Vector2.zero start value is replaced on the next line by whatever
            // ReadVector2FromLua returns for slot 2, cast to Vector2.
            Vector2 zero = Vector2.zero;
            zero = (Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            list.padding = zero;
            return 0;
        }

        /// <summary>
        /// Colors are handed to addGameObject2Lua with the "Color" tag, just like reference
        /// objects, even though Color is a struct.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_textColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, list.textColor, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_textColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Nil cannot clear a struct, so it falls back to new Color(), which has all four
            // components at 0 (transparent black). The backgroundColor and highlightColor setters
            // below handle nil the same way.
            if (!LuaDLL.lua_isnil(L, 2))
            {
                // Unboxing cast: slot 2 must resolve to a boxed Color, or the cast throws
                // InvalidCastException.
                list.textColor = (Color) Funcs.GetObj(L, 2);
            }
            else
            {
                list.textColor = new Color();
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_backgroundColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, list.backgroundColor, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_backgroundColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                list.backgroundColor = (Color) Funcs.GetObj(L, 2);
            }
            else
            {
                list.backgroundColor = new Color();
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_highlightColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, list.highlightColor, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_highlightColor(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (!LuaDLL.lua_isnil(L, 2))
            {
                list.highlightColor = (Color) Funcs.GetObj(L, 2);
            }
            else
            {
                list.highlightColor = new Color();
            }
            return 0;
        }

        /// <summary>
        /// isAnimated and isLocalized are plain booleans, pushed with lua_pushboolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isAnimated(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, list.isAnimated);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_isAnimated(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // lua_toboolean uses Lua truthiness: only nil and false give false, and any other
            // value, including 0 and "", gives true.
            list.isAnimated = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isLocalized(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, list.isLocalized);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_isLocalized(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.isLocalized = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Builds a 1-based Lua array of the onChange delegates, using the same
        /// push/insert/settable sequence as get_items.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_onChange(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int num = 0;
            LuaDLL.lua_newtable(L);
            using (List<EventDelegate>.Enumerator enumerator = list.onChange.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    EventDelegate current = enumerator.Current;
                    // A null delegate is passed with an empty type name; the rest are tagged
                    // "EventDelegate". Every element still advances num, so the indexes of later
                    // delegates match their list positions.
                    if (current == null)
                    {
                        LuaStatic.addGameObject2Lua(L, null, string.Empty);
                    }
                    else
                    {
                        LuaStatic.addGameObject2Lua(L, current, "EventDelegate");
                    }
                    num++;
                    LuaDLL.lua_pushnumber(L, (double) num);
                    LuaDLL.lua_insert(L, -2);
                    LuaDLL.lua_settable(L, -3);
                }
                return 1;
            }
        }

        /// <summary>
        /// Replaces onChange with a new list built from the Lua array in slot 2, so handlers added
        /// earlier are dropped. Like set_items, it relies on the table being the topmost argument.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_onChange(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.onChange = new List<EventDelegate>();
            int num = LuaDLL.lua_objlen(L, 2);
            for (int i = 0; i < num; i++)
            {
                EventDelegate item = null;
                LuaDLL.lua_pushinteger(L, i + 1);
                LuaDLL.lua_gettable(L, -2);
                // A nil element is kept as a null entry, not skipped, so list positions match the
                // Lua indexes. Non-nil elements are cast directly and throw if they are not
                // EventDelegate.
                if (!LuaDLL.lua_isnil(L, -1))
                {
                    item = (EventDelegate) Funcs.GetObj(L, -1);
                }
                else
                {
                    item = null;
                }
                // Pops the fetched element so the -2 table index still holds on the next
                // iteration.
                LuaDLL.lua_pop(L, 1);
                list.onChange.Add(item);
            }
            return 0;
        }

        /// <summary>
        /// Forwards to the instance Close method and returns no values to Lua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Close(IntPtr L)
        {
            UIPopupList list = Funcs.GetObj(L, 1) as UIPopupList;
            if (list == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            list.Close();
            return 0;
        }

        /// <summary>
        /// Unlike the other callbacks, this one does not resolve slot 1 through Funcs.GetObj. It
        /// looks up the raw userdata address in the shared objs dictionary and pushes true when the
        /// address is not registered or its stored value is null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            UIPopupList list = null;
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                // The direct cast throws InvalidCastException if the address maps to an object
                // that is not a UIPopupList.
                list = (UIPopupList) obj2;
                LuaDLL.lua_pushboolean(L, list == null);
            }
            else
            {
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table on the stack and publishes it. It must run before SetMtLink,
        /// which reads the two globals created here, and callers must not depend on anything it
        /// leaves on the stack, since the stack ends unchanged.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Method table T. Each pushstdcallcfunction/setfield pair stores one callback under
            // its Lua name and pops the function, so T stays at -2 relative to each newly pushed
            // function.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_ambigiousFont));
            LuaDLL.lua_setfield(L, -2, "get_ambigiousFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_ambigiousFont));
            LuaDLL.lua_setfield(L, -2, "set_ambigiousFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_isOpen));
            LuaDLL.lua_setfield(L, -2, "get_isOpen");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_value));
            LuaDLL.lua_setfield(L, -2, "get_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_value));
            LuaDLL.lua_setfield(L, -2, "set_value");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_selectIndex));
            LuaDLL.lua_setfield(L, -2, "get_selectIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_selectIndex));
            LuaDLL.lua_setfield(L, -2, "set_selectIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_selection));
            LuaDLL.lua_setfield(L, -2, "get_selection");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_selection));
            LuaDLL.lua_setfield(L, -2, "set_selection");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_current));
            LuaDLL.lua_setfield(L, -2, "get_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_current));
            LuaDLL.lua_setfield(L, -2, "set_current");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_atlas));
            LuaDLL.lua_setfield(L, -2, "get_atlas");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_atlas));
            LuaDLL.lua_setfield(L, -2, "set_atlas");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_trueTypeFont));
            LuaDLL.lua_setfield(L, -2, "get_trueTypeFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_trueTypeFont));
            LuaDLL.lua_setfield(L, -2, "set_trueTypeFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_fontSize));
            LuaDLL.lua_setfield(L, -2, "get_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_fontSize));
            LuaDLL.lua_setfield(L, -2, "set_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_fontStyle));
            LuaDLL.lua_setfield(L, -2, "get_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_fontStyle));
            LuaDLL.lua_setfield(L, -2, "set_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_backgroundSprite));
            LuaDLL.lua_setfield(L, -2, "get_backgroundSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_backgroundSprite));
            LuaDLL.lua_setfield(L, -2, "set_backgroundSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_highlightSprite));
            LuaDLL.lua_setfield(L, -2, "get_highlightSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_highlightSprite));
            LuaDLL.lua_setfield(L, -2, "set_highlightSprite");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_position));
            LuaDLL.lua_setfield(L, -2, "get_position");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_position));
            LuaDLL.lua_setfield(L, -2, "set_position");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_alignment));
            LuaDLL.lua_setfield(L, -2, "get_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_alignment));
            LuaDLL.lua_setfield(L, -2, "set_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_items));
            LuaDLL.lua_setfield(L, -2, "get_items");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_items));
            LuaDLL.lua_setfield(L, -2, "set_items");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_padding));
            LuaDLL.lua_setfield(L, -2, "get_padding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_padding));
            LuaDLL.lua_setfield(L, -2, "set_padding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_textColor));
            LuaDLL.lua_setfield(L, -2, "get_textColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_textColor));
            LuaDLL.lua_setfield(L, -2, "set_textColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_backgroundColor));
            LuaDLL.lua_setfield(L, -2, "get_backgroundColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_backgroundColor));
            LuaDLL.lua_setfield(L, -2, "set_backgroundColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_highlightColor));
            LuaDLL.lua_setfield(L, -2, "get_highlightColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_highlightColor));
            LuaDLL.lua_setfield(L, -2, "set_highlightColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_isAnimated));
            LuaDLL.lua_setfield(L, -2, "get_isAnimated");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_isAnimated));
            LuaDLL.lua_setfield(L, -2, "set_isAnimated");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_isLocalized));
            LuaDLL.lua_setfield(L, -2, "get_isLocalized");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_isLocalized));
            LuaDLL.lua_setfield(L, -2, "set_isLocalized");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_onChange));
            LuaDLL.lua_setfield(L, -2, "get_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.set_onChange));
            LuaDLL.lua_setfield(L, -2, "set_onChange");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.Close));
            LuaDLL.lua_setfield(L, -2, "Close");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUIPopupList.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // "unbind" maps to LuaStatic.removeGameObjectFrameCache rather than to a callback in
            // this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates T so that setglobal can consume the copy, leaving the original on the
            // stack for the wrapper built next.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUIPopupList");
            // Creates table P, sets P.__index = T, and stores P as mtpUIPopupList. A table whose
            // metatable is P then resolves missing keys through T.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpUIPopupList");
            // Pops T, restoring the stack to its state on entry.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Links this class's methods to UIWidgetContainer's and creates the global UIPopupList
        /// table. It needs Register of both this class and UIWidgetContainer to have run first,
        /// because it reads mtUIPopupList and mtpUIWidgetContainer.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUIPopupList");
            LuaDLL.lua_getglobal(L, "mtpUIWidgetContainer");
            // Makes mtpUIWidgetContainer the metatable of T. A name not found in T is then looked
            // up through that metatable's __index, so UIWidgetContainer callbacks remain reachable
            // from UIPopupList objects.
            LuaDLL.lua_setmetatable(L, -2);
            // Table M gets name = "UIPopupList" and __gc = LuaStatic.GameObjectGC, with the
            // garbage-collection handler supplied from LuaStatic rather than from this class.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UIPopupList");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack is now T, M, N, f after fetching createcstable. Each pushvalue(-4) copies the
            // entry four below the top, which advances by one as the stack grows, so the three
            // pushes copy T, then M, then N.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(T, M, N) in protected mode with no results expected. The status
            // it returns is not checked, so a failure inside that function does not stop the
            // remaining steps.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Sets N as the metatable of M and pops N. The following setglobal pops M into the
            // global UIPopupList.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UIPopupList");
            // Pops T, leaving the stack as it was on entry.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
