/*
 * Exposes UILabel to Lua as static Lua C functions. Each callback except get_isnil reads the label
 * from stack slot 1 with Funcs.GetObj, then either pushes results or writes the arguments from
 * slot 2 onward into the label. Register gathers the callbacks into a method table stored as
 * global mtUILabel, plus a proxy mtpUILabel whose __index points at it. SetMtLink then chains
 * mtUILabel to mtpUIWidget and publishes the global UILabel table through createcstable, so
 * Register must run first. The objs map is shared with LuaStatic.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds no per-label state, since every member is static. One set of callbacks serves every
    /// label, and each call works on whatever object Lua passes in slot 1.
    /// </summary>
    public class LuaUILabel
    {
        /// <summary>
        /// The same dictionary instance as LuaStatic.objs, keyed by a userdata address converted to
        /// long. In this class only get_isnil reads it, to decide whether a Lua handle still maps
        /// to a live label.
        /// </summary>
        public static readonly Dictionary<long, object> objs;

        /// <summary>
        /// Copies the dictionary reference, not its contents, on first use of the type. Entries
        /// that LuaStatic adds or removes later are therefore visible through objs here.
        /// </summary>
        static LuaUILabel()
        {
            objs = LuaStatic.objs;
        }

        /// <summary>
        /// The value a callback returns is the number of results it leaves on the Lua stack;
        /// getters report one. MonoPInvokeCallback marks the static method so native Lua code can
        /// call it back when the runtime compiles ahead of time.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isAnchoredHorizontally(IntPtr L)
        {
            // The as cast turns a missing object and an object of some other type alike into null.
            // The guard below therefore rejects a wrong receiver as well as an absent one.
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                // traceback receives the fixed text "nullobj call", and lua_error then raises a
                // Lua error. The label is never touched on this path, because the method returns
                // straight after.
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // No set_isAnchoredHorizontally is registered, so Lua can only read this flag.
            LuaDLL.lua_pushboolean(L, obj.isAnchoredHorizontally);
            return 1;
        }

        /// <summary>
        /// Read-only counterpart for the vertical axis. It pushes a single boolean and has no
        /// matching setter in Register.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isAnchoredVertically(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.isAnchoredVertically);
            return 1;
        }

        /// <summary>
        /// Object-valued getters are handed to addGameObject2Lua with a type-name string, rather
        /// than pushed as a primitive. The string used for each one matches the property's declared
        /// type.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_material(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // Material is a UnityEngine.Object, so this comparison uses Unity's overloaded
            // equality. A destroyed material is treated the same as a missing one.
            if (obj.material == null)
            {
                // A missing material is passed on as null with an empty type name, because there
                // is no object to tag. Either branch ends with the single result that the return
                // value reports.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.material, "Material");
            }
            return 1;
        }

        /// <summary>
        /// Setters push nothing and so return 0. A nil in slot 2 clears the material. Any other
        /// value is cast directly, so an object of another type makes the cast throw
        /// InvalidCastException instead of being skipped.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_material(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.material = null;
            }
            else
            {
                obj.material = (UnityEngine.Material) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Reads the font property and tags it as UIFont. set_font casts to that same type, so a
        /// value read here can be written back unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_font(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // This uses the same Unity null rule as get_material, so a destroyed font also takes
            // the empty-type-name branch.
            if (obj.font == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.font, "UIFont");
            }
            return 1;
        }

        /// <summary>
        /// A nil in slot 2 assigns null rather than leaving the font as it was. A script that only
        /// wants to keep the current font must not call this with nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_font(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.font = null;
            }
            else
            {
                obj.font = (UIFont) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Tags bitmapFont as UIFont, as get_font does. The two getters still read different
        /// properties of the label even though they share the type name.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.bitmapFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.bitmapFont, "UIFont");
            }
            return 1;
        }

        /// <summary>
        /// Writes bitmapFont. It takes nil as a clear and casts any other value to UIFont, with the
        /// same InvalidCastException rule as the other object setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.bitmapFont = null;
            }
            else
            {
                obj.bitmapFont = (UIFont) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Tags the value as Font, the UnityEngine font type. This is the only getter here that
        /// uses that name, which keeps it apart from the UIFont getters above.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_trueTypeFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.trueTypeFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.trueTypeFont, "Font");
            }
            return 1;
        }

        /// <summary>
        /// The direct cast to UnityEngine.Font accepts only that type or a subtype. A nil in slot 2
        /// clears trueTypeFont.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_trueTypeFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.trueTypeFont = null;
            }
            else
            {
                obj.trueTypeFont = (UnityEngine.Font) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// The tag is the fixed string Object whatever the stored font's runtime type is. Lua
        /// therefore sees this handle under the base-object type name, not as UIFont or Font.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_ambigiousFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (obj.ambigiousFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, obj.ambigiousFont, "Object");
            }
            return 1;
        }

        /// <summary>
        /// The cast targets UnityEngine.Object, so any Unity object resolved from slot 2 is
        /// accepted here. Narrowing it to a particular font type is left to the label property
        /// itself.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_ambigiousFont(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.ambigiousFont = null;
            }
            else
            {
                obj.ambigiousFont = (UnityEngine.Object) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Pushes the text as the label stores it. get_processedText is a separate callback that
        /// reads another property.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_text(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.text);
            return 1;
        }

        /// <summary>
        /// There is no nil branch. Whatever lua_tostring yields for slot 2 is assigned straight to
        /// text.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_text(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.text = LuaDLL.lua_tostring(L, 2);
            return 0;
        }

        /// <summary>
        /// Color is a struct, so reading textColor gives a copy and boxing it for Lua makes
        /// another. Changing the returned Lua value does not recolour the label until it is passed
        /// back to set_textColor.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_textColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.textColor, "Color");
            return 1;
        }

        /// <summary>
        /// A nil in slot 2 resets the colour to default(Color), with r, g, b and a all 0, so the
        /// text gets zero alpha. Any other value must wrap a boxed Color exactly, or the unboxing
        /// cast throws.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_textColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.textColor = new Color();
            }
            else
            {
                obj.textColor = (Color) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Read-only. Register has no setter for defaultFontSize, so Lua can only query it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_defaultFontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.defaultFontSize);
            return 1;
        }

        /// <summary>
        /// Pushes fontSize as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.fontSize);
            return 1;
        }

        /// <summary>
        /// This layer does no range check. Any integer lua_tointeger returns for slot 2 goes to the
        /// fontSize property as it is.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.fontSize = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Enums cross into Lua as their underlying integer. Here the getter pushes (int)fontStyle
        /// and set_fontStyle casts the integer back, so a value read and written again round-trips
        /// to the same member.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.fontStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // C# allows any int to be cast to an enum. A number that matches no FontStyle member
            // is stored without error at this point.
            obj.fontStyle = (UnityEngine.FontStyle) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Uses the same integer encoding, this time for NGUIText.Alignment. Scripts have to use
        /// the enum's numeric values, not member names.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_alignment(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.alignment);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_alignment(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer from slot 2 is cast without validation, so an unmatched number reaches
            // the label as an undefined Alignment value.
            obj.alignment = (NGUIText.Alignment) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes applyGradient as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_applyGradient(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.applyGradient);
            return 1;
        }

        /// <summary>
        /// lua_toboolean follows Lua truthiness, where only nil and false are false. Passing 0 from
        /// Lua, for example, turns the gradient on.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_applyGradient(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.applyGradient = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns a boxed copy of gradientTop. As with textColor, edits to the Lua value have no
        /// effect until they are written back.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gradientTop(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.gradientTop, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gradientTop(IntPtr L)
        {
            // A nil in slot 2 resets gradientTop to all-zero RGBA. Otherwise slot 2 must wrap a
            // boxed Color.
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.gradientTop = new Color();
            }
            else
            {
                obj.gradientTop = (Color) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Returns a boxed copy of gradientBottom, tagged as Color like the other colour getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gradientBottom(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.gradientBottom, "Color");
            return 1;
        }

        /// <summary>
        /// Mirrors set_gradientTop for the bottom colour, with the same zero-colour default for
        /// nil.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gradientBottom(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.gradientBottom = new Color();
            }
            else
            {
                obj.gradientBottom = (Color) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Pushes spacingX as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_spacingX(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.spacingX);
            return 1;
        }

        /// <summary>
        /// The integer from slot 2 is stored as spacingX with no clamping at this layer, so
        /// negative values pass through as well.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_spacingX(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.spacingX = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes spacingY as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_spacingY(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.spacingY);
            return 1;
        }

        /// <summary>
        /// Same integer pass-through as set_spacingX, for the vertical spacing.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_spacingY(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.spacingY = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes supportEncoding as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_supportEncoding(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.supportEncoding);
            return 1;
        }

        /// <summary>
        /// Uses Lua truthiness through lua_toboolean, so any value other than nil or false enables
        /// encoding support.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_supportEncoding(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.supportEncoding = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// NGUIText.SymbolStyle crosses the boundary as its underlying integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_symbolStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.symbolStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_symbolStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The integer is cast to SymbolStyle unchecked, in line with the other enum setters.
            obj.symbolStyle = (NGUIText.SymbolStyle) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// The UILabel.Overflow enum is exposed as an integer. The matching setter casts it back.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_overflowMethod(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.overflowMethod);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_overflowMethod(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // A number outside the Overflow members is stored without error. Callers must pass the
            // numeric values the enum defines.
            obj.overflowMethod = (UILabel.Overflow) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes lineWidth as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_lineWidth(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.lineWidth);
            return 1;
        }

        /// <summary>
        /// The integer from slot 2 is written to lineWidth unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_lineWidth(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.lineWidth = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes lineHeight as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_lineHeight(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.lineHeight);
            return 1;
        }

        /// <summary>
        /// The integer from slot 2 is written to lineHeight unchanged.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_lineHeight(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.lineHeight = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Pushes multiLine as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_multiLine(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.multiLine);
            return 1;
        }

        /// <summary>
        /// Slot 2 goes through lua_toboolean, so only nil or false turns multiLine off.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_multiLine(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.multiLine = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns a fresh 1-based Lua array with one Vector3 per element of localCorners. There is
        /// no setter, and later edits to the table do not move the label.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_localCorners(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int num = 0;
            LuaDLL.lua_newtable(L);
            // Stack on each pass: table, then vector. Pushing the key gives table, vector, key.
            // lua_insert(-2) reorders this to table, key, vector, and lua_settable(-3) stores
            // table[key] = vector and pops both, leaving only the table.
            foreach (UnityEngine.Vector3 vector in obj.localCorners)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                // The counter is incremented before it is pushed, so keys start at 1 as Lua arrays
                // expect. An array of four corners ends up at keys 1 to 4.
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Builds a 1-based Lua array from worldCorners in the same way as get_localCorners.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_worldCorners(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int num = 0;
            LuaDLL.lua_newtable(L);
            // Each iteration leaves the stack at the table alone. An empty array returns an empty
            // table.
            foreach (UnityEngine.Vector3 vector in obj.worldCorners)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// Read-only. drawingDimensions goes to Lua through WriteVector4ToLua as a single value.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_drawingDimensions(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector4ToLua(L, obj.drawingDimensions);
            return 1;
        }

        /// <summary>
        /// Pushes maxLineCount as a Lua integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxLineCount(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, obj.maxLineCount);
            return 1;
        }

        /// <summary>
        /// The integer from slot 2 is stored as maxLineCount without checks here.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxLineCount(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.maxLineCount = LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// UILabel.Effect is exposed as its underlying integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_effectStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.effectStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_effectStyle(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // As with the other enum setters, an integer outside the Effect members is stored
            // without error.
            obj.effectStyle = (UILabel.Effect) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Returns a boxed copy of effectColor. Write it back through set_effectColor to apply
        /// changes.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_effectColor(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.addGameObject2Lua(L, obj.effectColor, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_effectColor(IntPtr L)
        {
            // A nil in slot 2 resets effectColor to all-zero RGBA. Any other value must wrap a
            // boxed Color.
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            if (LuaDLL.lua_isnil(L, 2))
            {
                obj.effectColor = new Color();
            }
            else
            {
                obj.effectColor = (Color) Funcs.GetObj(L, 2);
            }
            return 0;
        }

        /// <summary>
        /// Sends effectDistance to Lua through WriteVector2ToLua rather than as a boxed object.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_effectDistance(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.effectDistance);
            return 1;
        }

        /// <summary>
        /// There is no nil branch. Slot 2 is always read with ReadVector2FromLua and then cast to
        /// Vector2.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_effectDistance(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            // The default-constructed vector is overwritten on the next line and only declares the
            // local.
            UnityEngine.Vector2 vector = new UnityEngine.Vector2();
            vector = (UnityEngine.Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            obj.effectDistance = vector;
            return 0;
        }

        /// <summary>
        /// Pushes shrinkToFit as a Lua boolean.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_shrinkToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushboolean(L, obj.shrinkToFit);
            return 1;
        }

        /// <summary>
        /// Uses Lua truthiness, so a value of 0 from Lua enables shrinkToFit.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_shrinkToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.shrinkToFit = LuaDLL.lua_toboolean(L, 2);
            return 0;
        }

        /// <summary>
        /// Read-only. Pushes processedText as a Lua string.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_processedText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushstring(L, obj.processedText);
            return 1;
        }

        /// <summary>
        /// Read-only. printedSize goes to Lua through WriteVector2ToLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_printedSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.printedSize);
            return 1;
        }

        /// <summary>
        /// Read-only. localSize goes to Lua through WriteVector2ToLua.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_localSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaStatic.WriteVector2ToLua(L, obj.localSize);
            return 1;
        }

        /// <summary>
        /// The UILabel.Crispness enum is exposed as its underlying integer.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_keepCrispWhenShrunk(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            LuaDLL.lua_pushinteger(L, (int) obj.keepCrispWhenShrunk);
            return 1;
        }

        /// <summary>
        /// The integer from slot 2 is cast to Crispness without validation.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_keepCrispWhenShrunk(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.keepCrispWhenShrunk = (UILabel.Crispness) LuaDLL.lua_tointeger(L, 2);
            return 0;
        }

        /// <summary>
        /// Method binding taking an optional Transform in slot 2. It returns the Vector3 sides as a
        /// 1-based Lua array, built the same way as the corner getters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetSides(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Transform relativeTo = null;
            // A nil in slot 2 makes GetSides receive null. Any other value must resolve to a
            // Transform, or the cast throws InvalidCastException.
            if (LuaDLL.lua_isnil(L, 2))
            {
                relativeTo = null;
            }
            else
            {
                relativeTo = (UnityEngine.Transform) Funcs.GetObj(L, 2);
            }
            // The returned array is copied element by element into a new Lua table. The table and
            // the array are not linked afterwards.
            UnityEngine.Vector3[] sides = obj.GetSides(relativeTo);
            int num = 0;
            LuaDLL.lua_newtable(L);
            foreach (UnityEngine.Vector3 vector in sides)
            {
                LuaStatic.WriteVector3ToLua(L, vector);
                num++;
                LuaDLL.lua_pushnumber(L, (double) num);
                LuaDLL.lua_insert(L, -2);
                LuaDLL.lua_settable(L, -3);
            }
            return 1;
        }

        /// <summary>
        /// This and the next three callbacks forward to a parameterless label method. They read
        /// nothing past the receiver and return 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MarkAsChanged(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.MarkAsChanged();
            return 0;
        }

        /// <summary>
        /// Forwards to ProcessText on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ProcessText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.ProcessText();
            return 0;
        }

        /// <summary>
        /// Forwards to MakePixelPerfect on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int MakePixelPerfect(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.MakePixelPerfect();
            return 0;
        }

        /// <summary>
        /// Forwards to AssumeNaturalSize on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int AssumeNaturalSize(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.AssumeNaturalSize();
            return 0;
        }

        /// <summary>
        /// Reads a Vector3 from slot 2 and pushes the integer index returned by
        /// GetCharacterIndexAtPosition.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetCharacterIndexAtWorldPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector3 worldPosition = new UnityEngine.Vector3();
            worldPosition = LuaStatic.ReadVector3FromLua(L, 2);
            // Overload resolution picks the Vector3 version because worldPosition is typed
            // Vector3. The local variant below calls the same method name with a Vector2 instead.
            int num = obj.GetCharacterIndexAtPosition(worldPosition);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// Same lookup as the world variant, but slot 2 is read as a Vector2. That selects the
        /// Vector2 overload of GetCharacterIndexAtPosition.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetCharacterIndexAtLocalPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 localPosition = new UnityEngine.Vector2();
            localPosition = (UnityEngine.Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            int num = obj.GetCharacterIndexAtPosition(localPosition);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// Registered in Register under this exact spelling, so Lua code must call
        /// GetWordAtWorldPosistion. The Vector3 from slot 2 selects the Vector3 overload of
        /// GetWordAtPosition.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetWordAtWorldPosistion(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector3 worldPosition = new UnityEngine.Vector3();
            worldPosition = LuaStatic.ReadVector3FromLua(L, 2);
            string str = obj.GetWordAtPosition(worldPosition);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Vector2 counterpart of the word lookup. It is also registered under the spelling it has
        /// here.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetWordAtLocalPosistion(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 localPosition = new UnityEngine.Vector2();
            localPosition = (UnityEngine.Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            string str = obj.GetWordAtPosition(localPosition);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Reads an integer character index from slot 2 and pushes the string that
        /// GetWordAtCharacterIndex returns for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetWordAtCharacterIndex(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int num = 0;
            num = LuaDLL.lua_tointeger(L, 2);
            string str = obj.GetWordAtCharacterIndex(num);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Vector3 from slot 2 selects the Vector3 overload of GetUrlAtPosition. The resulting
        /// string is pushed as one result.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetUrlAtWorldPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector3 worldPosition = new UnityEngine.Vector3();
            worldPosition = LuaStatic.ReadVector3FromLua(L, 2);
            string str = obj.GetUrlAtPosition(worldPosition);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Vector2 from slot 2 selects the Vector2 overload of GetUrlAtPosition.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetUrlAtLocalPosition(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 localPosition = new UnityEngine.Vector2();
            localPosition = (UnityEngine.Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            string str = obj.GetUrlAtPosition(localPosition);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Reads an integer index from slot 2 and pushes the string from GetUrlAtCharacterIndex.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetUrlAtCharacterIndex(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int num = 0;
            num = LuaDLL.lua_tointeger(L, 2);
            string str = obj.GetUrlAtCharacterIndex(num);
            LuaDLL.lua_pushstring(L, str);
            return 1;
        }

        /// <summary>
        /// Vector3 from slot 2 selects the Vector3 overload of GetCharacterIndex. This is a
        /// different label method from GetCharacterIndexAtPosition used above.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetCharacterIndexWorld(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector3 worldPosition = new UnityEngine.Vector3();
            worldPosition = LuaStatic.ReadVector3FromLua(L, 2);
            int num = obj.GetCharacterIndex(worldPosition);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// Vector2 from slot 2 selects the Vector2 overload of GetCharacterIndex.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetCharacterIndexLocal(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            UnityEngine.Vector2 localPosition = new UnityEngine.Vector2();
            localPosition = (UnityEngine.Vector2) LuaStatic.ReadVector2FromLua(L, 2);
            int num = obj.GetCharacterIndex(localPosition);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// Takes a current index in slot 2 and a key in slot 3, and pushes the index that
        /// GetCharacterIndex computes from them.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetCharacterIndexByIndexKey(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int currentIndex = 0;
            currentIndex = LuaDLL.lua_tointeger(L, 2);
            UnityEngine.KeyCode key = UnityEngine.KeyCode.None;
            // The key arrives as a plain integer and is cast to KeyCode unchecked. Lua must pass
            // the enum's numeric value.
            key = (UnityEngine.KeyCode) LuaDLL.lua_tointeger(L, 3);
            int num = obj.GetCharacterIndex(currentIndex, key);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// Argument layout: slot 2 start, slot 3 end, slots 4 and 5 optional UIGeometry, slots 6
        /// and 7 optional colours. PrintOverlay is called with all six, and nothing is pushed back.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int PrintOverlay(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            int start = 0;
            start = LuaDLL.lua_tointeger(L, 2);
            int end = 0;
            end = LuaDLL.lua_tointeger(L, 3);
            UIGeometry verts = null;
            // For each geometry slot, nil passes null on to PrintOverlay. Any other value is cast
            // to UIGeometry and throws if it is a different type.
            if (LuaDLL.lua_isnil(L, 4))
            {
                verts = null;
            }
            else
            {
                verts = (UIGeometry) Funcs.GetObj(L, 4);
            }
            UIGeometry caret = null;
            if (LuaDLL.lua_isnil(L, 5))
            {
                caret = null;
            }
            else
            {
                caret = (UIGeometry) Funcs.GetObj(L, 5);
            }
            Color color;
            Color color2;
            // A nil colour in slot 6 or 7 becomes all-zero RGBA, the same default the colour
            // setters use. Non-nil values must wrap a boxed Color.
            if (LuaDLL.lua_isnil(L, 6))
            {
                color = new Color();
            }
            else
            {
                color = (Color) Funcs.GetObj(L, 6);
            }
            if (LuaDLL.lua_isnil(L, 7))
            {
                Color color3 = new Color();
                color2 = color3;
            }
            else
            {
                color2 = (Color) Funcs.GetObj(L, 7);
            }
            // Arguments go to PrintOverlay in slot order. Swapping any of the reads above would
            // hand the colours or geometries to the wrong parameters.
            obj.PrintOverlay(start, end, verts, caret, color, color2);
            return 0;
        }

        /// <summary>
        /// Reads a string from slot 2 and pushes the integer result of CalculateOffsetToFit for it.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalculateOffsetToFit(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            string text2 = null;
            text2 = LuaDLL.lua_tostring(L, 2);
            int num = obj.CalculateOffsetToFit(text2);
            LuaDLL.lua_pushinteger(L, num);
            return 1;
        }

        /// <summary>
        /// This and the following three callbacks forward to a parameterless label method. Each
        /// returns 0 results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetCurrentProgress(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SetCurrentProgress();
            return 0;
        }

        /// <summary>
        /// Forwards to SetCurrentPercent on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetCurrentPercent(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SetCurrentPercent();
            return 0;
        }

        /// <summary>
        /// Forwards to SetCurrentSelection on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int SetCurrentSelection(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.SetCurrentSelection();
            return 0;
        }

        /// <summary>
        /// Forwards to UpdateNGUIText on the label, with no arguments and no results.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int UpdateNGUIText(IntPtr L)
        {
            UILabel obj = Funcs.GetObj(L, 1) as UILabel;
            if (obj == null)
            {
                LuaStatic.traceback(L, "nullobj call");
                LuaDLL.lua_error(L);
                return 1;
            }
            obj.UpdateNGUIText();
            return 0;
        }

        /// <summary>
        /// Unlike the other callbacks, this one never raises a Lua error for a missing object. It
        /// reports true when the handle has no entry in objs or the stored label counts as null.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_isnil(IntPtr L)
        {
            // The raw userdata address in slot 1, widened to long, is the key into the shared objs
            // map. Funcs.GetObj is bypassed here.
            IntPtr ptr = LuaDLL.lua_touserdata(L, 1);
            object obj2 = null;
            if (objs.TryGetValue(ptr.ToInt64(), out obj2))
            {
                // The explicit cast throws InvalidCastException if the entry holds an object that
                // is not a UILabel.
                UILabel label = (UILabel) obj2;
                // UILabel is a UnityEngine.Object, so this comparison also yields true for a label
                // whose native object was destroyed while its managed entry remains.
                LuaDLL.lua_pushboolean(L, label == null);
            }
            else
            {
                // A handle with no map entry counts as nil.
                LuaDLL.lua_pushboolean(L, true);
            }
            return 1;
        }

        /// <summary>
        /// Builds the method table with every callback under its Lua name and publishes it as
        /// mtUILabel and, through a proxy, as mtpUILabel. The stack is left as it was on entry.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // Each lua_setfield(L, -2, name) pops the pushed function into this table. After each
            // pair the stack holds just the table again.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_isAnchoredHorizontally));
            // Lua looks callbacks up by these strings. Renaming a C# method does not change what
            // scripts call, but editing a string does.
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredHorizontally");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_isAnchoredVertically));
            LuaDLL.lua_setfield(L, -2, "get_isAnchoredVertically");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_material));
            LuaDLL.lua_setfield(L, -2, "get_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_material));
            LuaDLL.lua_setfield(L, -2, "set_material");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_font));
            LuaDLL.lua_setfield(L, -2, "get_font");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_font));
            LuaDLL.lua_setfield(L, -2, "set_font");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_trueTypeFont));
            LuaDLL.lua_setfield(L, -2, "get_trueTypeFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_trueTypeFont));
            LuaDLL.lua_setfield(L, -2, "set_trueTypeFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_ambigiousFont));
            LuaDLL.lua_setfield(L, -2, "get_ambigiousFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_ambigiousFont));
            LuaDLL.lua_setfield(L, -2, "set_ambigiousFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_text));
            LuaDLL.lua_setfield(L, -2, "get_text");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_text));
            LuaDLL.lua_setfield(L, -2, "set_text");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_textColor));
            LuaDLL.lua_setfield(L, -2, "get_textColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_textColor));
            LuaDLL.lua_setfield(L, -2, "set_textColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_defaultFontSize));
            LuaDLL.lua_setfield(L, -2, "get_defaultFontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_fontSize));
            LuaDLL.lua_setfield(L, -2, "get_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_fontSize));
            LuaDLL.lua_setfield(L, -2, "set_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_fontStyle));
            LuaDLL.lua_setfield(L, -2, "get_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_fontStyle));
            LuaDLL.lua_setfield(L, -2, "set_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_alignment));
            LuaDLL.lua_setfield(L, -2, "get_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_alignment));
            LuaDLL.lua_setfield(L, -2, "set_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_applyGradient));
            LuaDLL.lua_setfield(L, -2, "get_applyGradient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_applyGradient));
            LuaDLL.lua_setfield(L, -2, "set_applyGradient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_gradientTop));
            LuaDLL.lua_setfield(L, -2, "get_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_gradientTop));
            LuaDLL.lua_setfield(L, -2, "set_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_gradientBottom));
            LuaDLL.lua_setfield(L, -2, "get_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_gradientBottom));
            LuaDLL.lua_setfield(L, -2, "set_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_spacingX));
            LuaDLL.lua_setfield(L, -2, "get_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_spacingX));
            LuaDLL.lua_setfield(L, -2, "set_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_spacingY));
            LuaDLL.lua_setfield(L, -2, "get_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_spacingY));
            LuaDLL.lua_setfield(L, -2, "set_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_supportEncoding));
            LuaDLL.lua_setfield(L, -2, "get_supportEncoding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_supportEncoding));
            LuaDLL.lua_setfield(L, -2, "set_supportEncoding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_symbolStyle));
            LuaDLL.lua_setfield(L, -2, "get_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_symbolStyle));
            LuaDLL.lua_setfield(L, -2, "set_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_overflowMethod));
            LuaDLL.lua_setfield(L, -2, "get_overflowMethod");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_overflowMethod));
            LuaDLL.lua_setfield(L, -2, "set_overflowMethod");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_lineWidth));
            LuaDLL.lua_setfield(L, -2, "get_lineWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_lineWidth));
            LuaDLL.lua_setfield(L, -2, "set_lineWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_lineHeight));
            LuaDLL.lua_setfield(L, -2, "get_lineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_lineHeight));
            LuaDLL.lua_setfield(L, -2, "set_lineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_multiLine));
            LuaDLL.lua_setfield(L, -2, "get_multiLine");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_multiLine));
            LuaDLL.lua_setfield(L, -2, "set_multiLine");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_localCorners));
            LuaDLL.lua_setfield(L, -2, "get_localCorners");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_worldCorners));
            LuaDLL.lua_setfield(L, -2, "get_worldCorners");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_drawingDimensions));
            LuaDLL.lua_setfield(L, -2, "get_drawingDimensions");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_maxLineCount));
            LuaDLL.lua_setfield(L, -2, "get_maxLineCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_maxLineCount));
            LuaDLL.lua_setfield(L, -2, "set_maxLineCount");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_effectStyle));
            LuaDLL.lua_setfield(L, -2, "get_effectStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_effectStyle));
            LuaDLL.lua_setfield(L, -2, "set_effectStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_effectColor));
            LuaDLL.lua_setfield(L, -2, "get_effectColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_effectColor));
            LuaDLL.lua_setfield(L, -2, "set_effectColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_effectDistance));
            LuaDLL.lua_setfield(L, -2, "get_effectDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_effectDistance));
            LuaDLL.lua_setfield(L, -2, "set_effectDistance");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_shrinkToFit));
            LuaDLL.lua_setfield(L, -2, "get_shrinkToFit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_shrinkToFit));
            LuaDLL.lua_setfield(L, -2, "set_shrinkToFit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_processedText));
            LuaDLL.lua_setfield(L, -2, "get_processedText");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_printedSize));
            LuaDLL.lua_setfield(L, -2, "get_printedSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_localSize));
            LuaDLL.lua_setfield(L, -2, "get_localSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_keepCrispWhenShrunk));
            LuaDLL.lua_setfield(L, -2, "get_keepCrispWhenShrunk");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.set_keepCrispWhenShrunk));
            LuaDLL.lua_setfield(L, -2, "set_keepCrispWhenShrunk");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetSides));
            LuaDLL.lua_setfield(L, -2, "GetSides");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.MarkAsChanged));
            LuaDLL.lua_setfield(L, -2, "MarkAsChanged");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.ProcessText));
            LuaDLL.lua_setfield(L, -2, "ProcessText");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.MakePixelPerfect));
            LuaDLL.lua_setfield(L, -2, "MakePixelPerfect");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.AssumeNaturalSize));
            LuaDLL.lua_setfield(L, -2, "AssumeNaturalSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetCharacterIndexAtWorldPosition));
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexAtWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetCharacterIndexAtLocalPosition));
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexAtLocalPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetWordAtWorldPosistion));
            LuaDLL.lua_setfield(L, -2, "GetWordAtWorldPosistion");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetWordAtLocalPosistion));
            LuaDLL.lua_setfield(L, -2, "GetWordAtLocalPosistion");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetWordAtCharacterIndex));
            LuaDLL.lua_setfield(L, -2, "GetWordAtCharacterIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetUrlAtWorldPosition));
            LuaDLL.lua_setfield(L, -2, "GetUrlAtWorldPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetUrlAtLocalPosition));
            LuaDLL.lua_setfield(L, -2, "GetUrlAtLocalPosition");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetUrlAtCharacterIndex));
            LuaDLL.lua_setfield(L, -2, "GetUrlAtCharacterIndex");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetCharacterIndexWorld));
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexWorld");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetCharacterIndexLocal));
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexLocal");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.GetCharacterIndexByIndexKey));
            LuaDLL.lua_setfield(L, -2, "GetCharacterIndexByIndexKey");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.PrintOverlay));
            LuaDLL.lua_setfield(L, -2, "PrintOverlay");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.CalculateOffsetToFit));
            LuaDLL.lua_setfield(L, -2, "CalculateOffsetToFit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.SetCurrentProgress));
            LuaDLL.lua_setfield(L, -2, "SetCurrentProgress");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.SetCurrentPercent));
            LuaDLL.lua_setfield(L, -2, "SetCurrentPercent");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.SetCurrentSelection));
            LuaDLL.lua_setfield(L, -2, "SetCurrentSelection");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.UpdateNGUIText));
            LuaDLL.lua_setfield(L, -2, "UpdateNGUIText");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaUILabel.get_isnil));
            LuaDLL.lua_setfield(L, -2, "get_isnil");
            // unbind maps to a shared LuaStatic callback rather than to a method of this class.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // Duplicates the table so that setglobal consumes one copy and the other stays on the
            // stack for the proxy below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtUILabel");
            // The stack is now method table, new table. pushvalue(-2) copies the method table, and
            // setfield stores it as the new table's __index, so any table using mtpUILabel as its
            // metatable resolves missing keys through mtUILabel.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            // setglobal pops the proxy into mtpUILabel, and the final pop removes the method
            // table.
            LuaDLL.lua_setglobal(L, "mtpUILabel");
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Reads globals that Register and the widget registration create. Both must have run
        /// before this, or the lookups below return nil.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            LuaDLL.lua_getglobal(L, "mtUILabel");
            LuaDLL.lua_getglobal(L, "mtpUIWidget");
            // Makes mtpUIWidget the metatable of mtUILabel, so keys missing here fall through to
            // the widget's __index chain. If mtpUIWidget is still nil, this clears the metatable
            // and leaves no chain.
            LuaDLL.lua_setmetatable(L, -2);
            // Builds a table holding name = UILabel and __gc = LuaStatic.GameObjectGC. It becomes
            // the global UILabel below.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "UILabel");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            LuaDLL.lua_newtable(L);
            // Stack: mtUILabel, name table, empty table, createcstable. Every push shifts relative
            // indexes by one, so each of the three pushvalue(-4) calls copies the next table in
            // order.
            LuaDLL.lua_getglobal(L, "createcstable");
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Calls createcstable(mtUILabel, nameTable, emptyTable) in protected mode and discards
            // any results. The stack returns to the three tables.
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // The empty table becomes the metatable of the name table and is popped. setglobal
            // then publishes the name table as UILabel, and the last pop drops mtUILabel,
            // restoring the stack height.
            LuaDLL.lua_setmetatable(L, -2);
            LuaDLL.lua_setglobal(L, "UILabel");
            LuaDLL.lua_pop(L, 1);
        }
    }
}
