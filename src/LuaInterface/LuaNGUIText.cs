/*
 * Exposes NGUIText's static text-layout settings and helper functions to Lua as native callbacks.
 * Each get_ callback pushes one value and returns 1, each set_ callback reads stack slot 1 and
 * returns 0, and the other wrappers turn their Lua arguments into a single NGUIText call and push
 * its result. All callbacks read and write the same static NGUIText state, so values stored by
 * setters carry over to later Update, Prepare or measuring calls. Register must run before
 * SetMtLink: it publishes the function table as the global mtNGUIText, and SetMtLink reads that
 * global back to build the global NGUIText table.
 */
namespace LuaInterface
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Holds only static members. Every callback works on static NGUIText fields directly, so no
    /// NGUIText object is passed in from Lua or kept here.
    /// </summary>
    public class LuaNGUIText
    {
        /// <summary>
        /// Points at the same dictionary instance as LuaStatic.objs, because Dictionary is a
        /// reference type. readonly stops the field from being reassigned, but the shared
        /// dictionary can still be changed through either name.
        /// </summary>
        public static readonly Dictionary<long, object> objs = LuaStatic.objs;

        /// <summary>
        /// The attribute marks the method as callable from native Lua code under ahead-of-time
        /// compilation. The int returned tells Lua how many results were pushed: 1 here, 0 for
        /// setters.
        /// </summary>
        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_bitmapFont(IntPtr L)
        {
            // When no bitmap font is set, addGameObject2Lua gets null with an empty name, so Lua
            // gets nothing typed back instead of a UIFont wrapper.
            if (NGUIText.bitmapFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                // "UIFont" is the type name handed to addGameObject2Lua together with the object.
                LuaStatic.addGameObject2Lua(L, NGUIText.bitmapFont, "UIFont");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_bitmapFont(IntPtr L)
        {
            // Only slot 1 is read, so the value to assign must be the first Lua argument. Passing
            // nil clears the font.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // If GetObj returns an object that is not a UIFont, the cast throws
                // InvalidCastException and nothing is assigned.
                NGUIText.bitmapFont = (UIFont) Funcs.GetObj(L, 1);
            }
            else
            {
                NGUIText.bitmapFont = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_dynamicFont(IntPtr L)
        {
            // Font derives from UnityEngine.Object, whose overloaded == also treats a destroyed
            // font as null, so Lua gets the null branch in that case too.
            if (NGUIText.dynamicFont == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, NGUIText.dynamicFont, "Font");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_dynamicFont(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Same nil-or-cast scheme as set_bitmapFont, here with a UnityEngine.Font.
                NGUIText.dynamicFont = (Font) Funcs.GetObj(L, 1);
            }
            else
            {
                NGUIText.dynamicFont = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_glyph(IntPtr L)
        {
            // The glyph is compared to null, so an unset glyph reaches Lua through the same
            // empty-name null path as the fonts.
            if (NGUIText.glyph == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, NGUIText.glyph, "GlyphInfo");
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_glyph(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The cast is to the nested NGUIText.GlyphInfo type. An object of any other type
                // throws instead of being stored.
                NGUIText.glyph = (NGUIText.GlyphInfo) Funcs.GetObj(L, 1);
            }
            else
            {
                NGUIText.glyph = null;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontSize(IntPtr L)
        {
            // fontSize is pushed as a Lua integer, not a float, so Lua sees 16 rather than 16.0.
            LuaDLL.lua_pushinteger(L, NGUIText.fontSize);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontSize(IntPtr L)
        {
            // Under Lua C API rules lua_tointeger gives 0 for a value it cannot convert, so
            // calling this with a string such as "big" sets fontSize to 0 without any error.
            NGUIText.fontSize = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontScale(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.fontScale);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontScale(IntPtr L)
        {
            // Lua numbers are doubles and are narrowed to float here, so 0.1 is stored as the
            // nearest float, about 0.100000001.
            NGUIText.fontScale = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_pixelDensity(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.pixelDensity);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_pixelDensity(IntPtr L)
        {
            // Same double-to-float narrowing as fontScale. A non-numeric argument gives 0.
            NGUIText.pixelDensity = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_fontStyle(IntPtr L)
        {
            // The FontStyle enum travels as its underlying int, and set_fontStyle casts it back.
            LuaDLL.lua_pushinteger(L, (int) NGUIText.fontStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_fontStyle(IntPtr L)
        {
            // Any integer is accepted. C# enum casts do not check the range, so a value with no
            // named FontStyle member is stored as it is.
            NGUIText.fontStyle = (FontStyle) LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_alignment(IntPtr L)
        {
            // Alignment uses the same int round trip as fontStyle.
            LuaDLL.lua_pushinteger(L, (int) NGUIText.alignment);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_alignment(IntPtr L)
        {
            // No range check, as with set_fontStyle. Lua code must pass the numeric value of the
            // NGUIText.Alignment member it wants.
            NGUIText.alignment = (NGUIText.Alignment) LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_tint(IntPtr L)
        {
            // Color is a struct, so passing it as an object boxes a copy. Changing the value Lua
            // receives does not change NGUIText.tint until it is passed back through set_tint.
            LuaStatic.addGameObject2Lua(L, NGUIText.tint, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_tint(IntPtr L)
        {
            // A non-nil argument is unboxed as Color. Unboxing throws if GetObj returns null or a
            // value of another type.
            if (!LuaDLL.lua_isnil(L, 1))
            {
                NGUIText.tint = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color tint;
                // Passing nil gives the default Color, whose r, g, b and a are all 0: transparent
                // black, not white and not "unchanged".
                tint = new Color();
                NGUIText.tint = tint;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_rectWidth(IntPtr L)
        {
            // rectWidth, rectHeight and maxLines all go to Lua as integers, and their setters take
            // slot 1 through lua_tointeger.
            LuaDLL.lua_pushinteger(L, NGUIText.rectWidth);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_rectWidth(IntPtr L)
        {
            NGUIText.rectWidth = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_rectHeight(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.rectHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_rectHeight(IntPtr L)
        {
            NGUIText.rectHeight = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_maxLines(IntPtr L)
        {
            LuaDLL.lua_pushinteger(L, NGUIText.maxLines);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_maxLines(IntPtr L)
        {
            // As with the other integer setters, a missing or non-numeric argument stores 0.
            NGUIText.maxLines = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gradient(IntPtr L)
        {
            // Booleans go to Lua as true or false, not as 1 or 0.
            LuaDLL.lua_pushboolean(L, NGUIText.gradient);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gradient(IntPtr L)
        {
            // lua_toboolean returns false only for nil and false, so set_gradient(0) or
            // set_gradient("") turns the gradient on.
            NGUIText.gradient = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gradientBottom(IntPtr L)
        {
            // gradientBottom and gradientTop are each returned as a boxed Color copy, like tint,
            // and are read or written independently of the gradient flag.
            LuaStatic.addGameObject2Lua(L, NGUIText.gradientBottom, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gradientBottom(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // Same unboxing rule as set_tint. A non-Color value throws before anything is
                // assigned.
                NGUIText.gradientBottom = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color gradientBottom;
                // nil resets the bottom colour to all-zero components.
                gradientBottom = new Color();
                NGUIText.gradientBottom = gradientBottom;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_gradientTop(IntPtr L)
        {
            LuaStatic.addGameObject2Lua(L, NGUIText.gradientTop, "Color");
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_gradientTop(IntPtr L)
        {
            if (!LuaDLL.lua_isnil(L, 1))
            {
                NGUIText.gradientTop = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color gradientTop;
                // nil resets the top colour to all-zero components, the same as gradientBottom.
                gradientTop = new Color();
                NGUIText.gradientTop = gradientTop;
            }
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_encoding(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.encoding);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_encoding(IntPtr L)
        {
            // Truthiness follows Lua rules: any value other than nil or false enables encoding.
            NGUIText.encoding = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_spacingX(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.spacingX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_spacingX(IntPtr L)
        {
            // Horizontal and vertical spacing are floats, each narrowed from the Lua double.
            NGUIText.spacingX = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_spacingY(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.spacingY);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_spacingY(IntPtr L)
        {
            NGUIText.spacingY = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_premultiply(IntPtr L)
        {
            // premultiply uses the same boolean convention as gradient and encoding.
            LuaDLL.lua_pushboolean(L, NGUIText.premultiply);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_premultiply(IntPtr L)
        {
            NGUIText.premultiply = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_symbolStyle(IntPtr L)
        {
            // SymbolStyle is exchanged as its underlying int, like fontStyle and alignment.
            LuaDLL.lua_pushinteger(L, (int) NGUIText.symbolStyle);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_symbolStyle(IntPtr L)
        {
            // An integer outside the defined SymbolStyle values is stored without complaint.
            NGUIText.symbolStyle = (NGUIText.SymbolStyle) LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_finalSize(IntPtr L)
        {
            // finalSize, finalSpacingX, finalLineHeight and baseline can be both read and written
            // from Lua, like the input settings above.
            LuaDLL.lua_pushinteger(L, NGUIText.finalSize);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_finalSize(IntPtr L)
        {
            // finalSize is an int field, so it goes through lua_tointeger. A fractional Lua number
            // is not passed on with its fraction.
            NGUIText.finalSize = LuaDLL.lua_tointeger(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_finalSpacingX(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.finalSpacingX);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_finalSpacingX(IntPtr L)
        {
            NGUIText.finalSpacingX = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_finalLineHeight(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.finalLineHeight);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_finalLineHeight(IntPtr L)
        {
            // finalLineHeight is narrowed from double to float like the other float setters.
            NGUIText.finalLineHeight = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_baseline(IntPtr L)
        {
            LuaDLL.lua_pushnumber(L, NGUIText.baseline);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_baseline(IntPtr L)
        {
            // Writes baseline directly. Nothing here recomputes it from the other settings.
            NGUIText.baseline = (float) LuaDLL.lua_tonumber(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int get_useSymbols(IntPtr L)
        {
            LuaDLL.lua_pushboolean(L, NGUIText.useSymbols);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int set_useSymbols(IntPtr L)
        {
            // Same Lua truthiness rule as the other boolean setters.
            NGUIText.useSymbols = LuaDLL.lua_toboolean(L, 1);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Update(IntPtr L)
        {
            // Calls the parameterless Update overload. The overload that takes a flag is reachable
            // only as Update_2, because Lua fields cannot share one name.
            NGUIText.Update();
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Update_2(IntPtr L)
        {
            bool tf = false;
            // A missing first argument reads as nil, so Update_2() with no arguments behaves as
            // Update(false).
            tf = LuaDLL.lua_toboolean(L, 1);
            NGUIText.Update(tf);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int Prepare(IntPtr L)
        {
            string text = null;
            // The text is read from slot 1 and passed to Prepare. Nothing is pushed back, so Lua
            // gets no results.
            text = LuaDLL.lua_tostring(L, 1);
            NGUIText.Prepare(text);
            return 0;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetSymbol(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            int start = 0;
            start = LuaDLL.lua_tointeger(L, 2);
            int end = 0;
            end = LuaDLL.lua_tointeger(L, 3);
            BMSymbol symbol = NGUIText.GetSymbol(text, start, end);
            // For a non-null result, the default name is the runtime type's simple name, so a
            // plain BMSymbol gives "BMSymbol".
            string name = (symbol == null) ? string.Empty : symbol.GetType().Name;
            // lua_isstring is also true for numbers, so a numeric slot 4 is used too: passing 5
            // makes the name "5".
            if (LuaDLL.lua_isstring(L, 4))
            {
                name = LuaDLL.lua_tostring(L, 4);
            }
            // A null symbol always goes out as the typed-less null push. Any name override from
            // slot 4 is dropped.
            if (symbol == null)
            {
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, symbol, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetGlyphWidth(IntPtr L)
        {
            // Both the glyph code and the previous glyph are read as integers. A missing second
            // argument gives prev = 0.
            int glyph = 0;
            glyph = LuaDLL.lua_tointeger(L, 1);
            int prev = 0;
            prev = LuaDLL.lua_tointeger(L, 2);
            // The float result is widened to a Lua double, which is exact, so no precision is lost
            // going back.
            float ios = NGUIText.GetGlyphWidth(glyph, prev);
            LuaDLL.lua_pushnumber(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetGlyph(IntPtr L)
        {
            // Same argument and name-override pattern as GetSymbol, with the optional name in slot
            // 3 instead of slot 4.
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 1);
            int prev = 0;
            prev = LuaDLL.lua_tointeger(L, 2);
            NGUIText.GlyphInfo result = NGUIText.GetGlyph(index, prev);
            string name = (result == null) ? string.Empty : result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                name = LuaDLL.lua_tostring(L, 3);
            }
            if (result == null)
            {
                // A null GlyphInfo goes out with an empty name whatever slot 3 holds.
                LuaStatic.addGameObject2Lua(L, null, string.Empty);
            }
            else
            {
                LuaStatic.addGameObject2Lua(L, result, name);
            }
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ParseAlpha(IntPtr L)
        {
            string text = null;
            // The text and a start index are read. A non-numeric index becomes 0, so parsing then
            // begins at the first character.
            text = LuaDLL.lua_tostring(L, 1);
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 2);
            float ios = NGUIText.ParseAlpha(text, index);
            LuaDLL.lua_pushnumber(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ParseColor(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 2);
            // Color is a struct and can never be null, so ParseColor always pushes a boxed Color,
            // named "Color" unless slot 3 supplies a string or number.
            Color result = NGUIText.ParseColor(text, index);
            string name = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                name = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ParseColor24(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 2);
            // Same flow as ParseColor, calling ParseColor24.
            Color result = NGUIText.ParseColor24(text, index);
            string name = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                name = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int ParseColor32(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            int index = 0;
            index = LuaDLL.lua_tointeger(L, 2);
            // Same flow as ParseColor, calling ParseColor32.
            Color result = NGUIText.ParseColor32(text, index);
            string name = result.GetType().Name;
            if (LuaDLL.lua_isstring(L, 3))
            {
                name = LuaDLL.lua_tostring(L, 3);
            }
            LuaStatic.addGameObject2Lua(L, result, name);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int EncodeColor(IntPtr L)
        {
            Color c;
            string ios;
            Color color;
            // c is given a default first so it is definitely assigned before either branch. Both
            // branches then overwrite it.
            color = new Color();
            c = color;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                // The argument must unbox to Color. Anything else throws before EncodeColor runs.
                c = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color empty;
                // With nil, the all-zero Color is encoded, so Lua gets the encoding of transparent
                // black rather than an error.
                empty = new Color();
                c = empty;
            }
            ios = NGUIText.EncodeColor(c);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int EncodeAlpha(IntPtr L)
        {
            float a = 0f;
            // Alpha is narrowed from the Lua double to float before encoding.
            a = (float) LuaDLL.lua_tonumber(L, 1);
            string ios = NGUIText.EncodeAlpha(a);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int EncodeColor24(IntPtr L)
        {
            Color c;
            string ios;
            Color color;
            // EncodeColor24 handles its argument the same way as EncodeColor: nil becomes the
            // all-zero Color, and anything else must unbox to Color.
            color = new Color();
            c = color;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                c = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color empty;
                empty = new Color();
                c = empty;
            }
            ios = NGUIText.EncodeColor24(c);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int EncodeColor32(IntPtr L)
        {
            Color c;
            string ios;
            Color color;
            // EncodeColor32 follows the same nil-to-zero-colour rule before encoding.
            color = new Color();
            c = color;
            if (!LuaDLL.lua_isnil(L, 1))
            {
                c = (Color) Funcs.GetObj(L, 1);
            }
            else
            {
                Color empty;
                empty = new Color();
                c = empty;
            }
            ios = NGUIText.EncodeColor32(c);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int StripSymbols(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            // The stripped string is pushed back as one Lua string result.
            string ios = NGUIText.StripSymbols(text);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalculatePrintedSize(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            Vector2 result = NGUIText.CalculatePrintedSize(text);
            // The Vector2 goes out through WriteVector2ToLua instead of addGameObject2Lua.
            // Returning 1 counts on that call leaving exactly one value on the stack.
            LuaStatic.WriteVector2ToLua(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int CalculateOffsetToFit(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            // The int offset is pushed as a Lua integer.
            int result = NGUIText.CalculateOffsetToFit(text);
            LuaDLL.lua_pushinteger(L, result);
            return 1;
        }

        [MonoPInvokeCallback(typeof(lua_CFunction))]
        public static int GetEndOfLineThatFits(IntPtr L)
        {
            string text = null;
            text = LuaDLL.lua_tostring(L, 1);
            // The text that fits on the line goes back as one Lua string.
            string ios = NGUIText.GetEndOfLineThatFits(text);
            LuaDLL.lua_pushstring(L, ios);
            return 1;
        }

        /// <summary>
        /// Builds one table holding every callback under its C# method name. It leaves the Lua
        /// stack as it found it: each push/setfield pair is balanced, and the final pop removes the
        /// table. A new wrapper is reachable from Lua only if a pair is added here.
        /// </summary>
        public static void Register(IntPtr L)
        {
            // The new table stays at stack index -1, which is why every setfield below targets -2:
            // the function just pushed sits above it.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "get_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_bitmapFont));
            LuaDLL.lua_setfield(L, -2, "set_bitmapFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_dynamicFont));
            LuaDLL.lua_setfield(L, -2, "get_dynamicFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_dynamicFont));
            LuaDLL.lua_setfield(L, -2, "set_dynamicFont");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_glyph));
            LuaDLL.lua_setfield(L, -2, "get_glyph");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_glyph));
            LuaDLL.lua_setfield(L, -2, "set_glyph");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_fontSize));
            LuaDLL.lua_setfield(L, -2, "get_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_fontSize));
            LuaDLL.lua_setfield(L, -2, "set_fontSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_fontScale));
            LuaDLL.lua_setfield(L, -2, "get_fontScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_fontScale));
            LuaDLL.lua_setfield(L, -2, "set_fontScale");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_pixelDensity));
            LuaDLL.lua_setfield(L, -2, "get_pixelDensity");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_pixelDensity));
            LuaDLL.lua_setfield(L, -2, "set_pixelDensity");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_fontStyle));
            LuaDLL.lua_setfield(L, -2, "get_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_fontStyle));
            LuaDLL.lua_setfield(L, -2, "set_fontStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_alignment));
            LuaDLL.lua_setfield(L, -2, "get_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_alignment));
            LuaDLL.lua_setfield(L, -2, "set_alignment");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_tint));
            LuaDLL.lua_setfield(L, -2, "get_tint");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_tint));
            LuaDLL.lua_setfield(L, -2, "set_tint");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_rectWidth));
            LuaDLL.lua_setfield(L, -2, "get_rectWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_rectWidth));
            LuaDLL.lua_setfield(L, -2, "set_rectWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_rectHeight));
            LuaDLL.lua_setfield(L, -2, "get_rectHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_rectHeight));
            LuaDLL.lua_setfield(L, -2, "set_rectHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_maxLines));
            LuaDLL.lua_setfield(L, -2, "get_maxLines");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_maxLines));
            LuaDLL.lua_setfield(L, -2, "set_maxLines");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_gradient));
            LuaDLL.lua_setfield(L, -2, "get_gradient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_gradient));
            LuaDLL.lua_setfield(L, -2, "set_gradient");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_gradientBottom));
            LuaDLL.lua_setfield(L, -2, "get_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_gradientBottom));
            LuaDLL.lua_setfield(L, -2, "set_gradientBottom");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_gradientTop));
            LuaDLL.lua_setfield(L, -2, "get_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_gradientTop));
            LuaDLL.lua_setfield(L, -2, "set_gradientTop");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_encoding));
            LuaDLL.lua_setfield(L, -2, "get_encoding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_encoding));
            LuaDLL.lua_setfield(L, -2, "set_encoding");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_spacingX));
            LuaDLL.lua_setfield(L, -2, "get_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_spacingX));
            LuaDLL.lua_setfield(L, -2, "set_spacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_spacingY));
            LuaDLL.lua_setfield(L, -2, "get_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_spacingY));
            LuaDLL.lua_setfield(L, -2, "set_spacingY");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_premultiply));
            LuaDLL.lua_setfield(L, -2, "get_premultiply");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_premultiply));
            LuaDLL.lua_setfield(L, -2, "set_premultiply");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_symbolStyle));
            LuaDLL.lua_setfield(L, -2, "get_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_symbolStyle));
            LuaDLL.lua_setfield(L, -2, "set_symbolStyle");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_finalSize));
            LuaDLL.lua_setfield(L, -2, "get_finalSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_finalSize));
            LuaDLL.lua_setfield(L, -2, "set_finalSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_finalSpacingX));
            LuaDLL.lua_setfield(L, -2, "get_finalSpacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_finalSpacingX));
            LuaDLL.lua_setfield(L, -2, "set_finalSpacingX");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_finalLineHeight));
            LuaDLL.lua_setfield(L, -2, "get_finalLineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_finalLineHeight));
            LuaDLL.lua_setfield(L, -2, "set_finalLineHeight");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_baseline));
            LuaDLL.lua_setfield(L, -2, "get_baseline");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_baseline));
            LuaDLL.lua_setfield(L, -2, "set_baseline");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.get_useSymbols));
            LuaDLL.lua_setfield(L, -2, "get_useSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.set_useSymbols));
            LuaDLL.lua_setfield(L, -2, "set_useSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.Update));
            LuaDLL.lua_setfield(L, -2, "Update");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.Update_2));
            LuaDLL.lua_setfield(L, -2, "Update_2");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.Prepare));
            LuaDLL.lua_setfield(L, -2, "Prepare");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.GetSymbol));
            LuaDLL.lua_setfield(L, -2, "GetSymbol");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.GetGlyphWidth));
            LuaDLL.lua_setfield(L, -2, "GetGlyphWidth");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.GetGlyph));
            LuaDLL.lua_setfield(L, -2, "GetGlyph");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.ParseAlpha));
            LuaDLL.lua_setfield(L, -2, "ParseAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.ParseColor));
            LuaDLL.lua_setfield(L, -2, "ParseColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.ParseColor24));
            LuaDLL.lua_setfield(L, -2, "ParseColor24");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.ParseColor32));
            LuaDLL.lua_setfield(L, -2, "ParseColor32");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.EncodeColor));
            LuaDLL.lua_setfield(L, -2, "EncodeColor");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.EncodeAlpha));
            LuaDLL.lua_setfield(L, -2, "EncodeAlpha");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.EncodeColor24));
            LuaDLL.lua_setfield(L, -2, "EncodeColor24");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.EncodeColor32));
            LuaDLL.lua_setfield(L, -2, "EncodeColor32");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.StripSymbols));
            LuaDLL.lua_setfield(L, -2, "StripSymbols");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.CalculatePrintedSize));
            LuaDLL.lua_setfield(L, -2, "CalculatePrintedSize");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.CalculateOffsetToFit));
            LuaDLL.lua_setfield(L, -2, "CalculateOffsetToFit");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaNGUIText.GetEndOfLineThatFits));
            LuaDLL.lua_setfield(L, -2, "GetEndOfLineThatFits");
            // "unbind" is the one key that does not match a method in this class. It maps to
            // LuaStatic.removeGameObjectFrameCache.
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.removeGameObjectFrameCache));
            LuaDLL.lua_setfield(L, -2, "unbind");
            // The table is duplicated so that setglobal can consume one copy while the other stays
            // on the stack for the __index link below.
            LuaDLL.lua_pushvalue(L, -1);
            LuaDLL.lua_setglobal(L, "mtNGUIText");
            // Stack trace: [T] becomes [T, P], then [T, P, T]. setfield sets P.__index = T,
            // leaving [T, P], and setglobal stores P as mtpNGUIText, leaving [T].
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushvalue(L, -2);
            LuaDLL.lua_setfield(L, -2, "__index");
            LuaDLL.lua_setglobal(L, "mtpNGUIText");
            // Removes the last copy of the function table, so the stack returns to its depth
            // before Register.
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>
        /// Needs the global mtNGUIText set by Register. It builds the global NGUIText table from
        /// that and leaves the stack balanced.
        /// </summary>
        public static void SetMtLink(IntPtr L)
        {
            // Stack becomes [mt]. The next table gets a "name" of "NGUIText" and a __gc field
            // pointing to LuaStatic.GameObjectGC.
            LuaDLL.lua_getglobal(L, "mtNGUIText");
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_pushstring(L, "NGUIText");
            LuaDLL.lua_setfield(L, -2, "name");
            LuaDLL.lua_pushstdcallcfunction(L, new lua_CFunction(LuaStatic.GameObjectGC));
            LuaDLL.lua_setfield(L, -2, "__gc");
            // Stack is now [mt, meta, t], and the Lua function createcstable is pushed above them.
            LuaDLL.lua_newtable(L);
            LuaDLL.lua_getglobal(L, "createcstable");
            // Each pushvalue(-4) reaches three slots down past the previous push, so the three
            // copies come out as mt, meta, t. createcstable then gets them in that order.
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            LuaDLL.lua_pushvalue(L, -4);
            // Runs createcstable in protected mode with 3 arguments and 0 results. This pops the
            // function and its arguments, leaving [mt, meta, t].
            LuaDLL.lua_pcall(L, 3, 0, 0);
            // Pops t and makes it the metatable of meta, the value now at -2. Stack becomes [mt,
            // meta].
            LuaDLL.lua_setmetatable(L, -2);
            // The table that carries name and __gc, now with t as its metatable, becomes the
            // global NGUIText.
            LuaDLL.lua_setglobal(L, "NGUIText");
            // Pops mt, which was fetched only to be passed to createcstable.
            LuaDLL.lua_pop(L, 1);
        }
    }
}
