/*
 * Shared enums and a reader delegate for the HTML engine. DrawTextDeco and FontStyle are marked
 * Flags, so their values combine with OR; for example, Bold|Italic is 3. The effect and alignment
 * enums each hold a single value.
 */
using System;

namespace HTMLEngine.Core
{
    [Flags]
    internal enum DrawTextDeco
    {
        None = 0,
        Underline = 1,
        Strike = 2,
    }

    public enum DrawTextEffect
    {
        None = 0,
        Shadow = 1,
        Outline = 2,
    }

    [Flags]
    internal enum FontStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strike = 8,
    }

    internal delegate bool ReaderDelegate(Reader reader);

    internal enum TextAlign
    {
        Left = 0,
        Right = 1,
        Center = 2,
        Justify = 3,
    }

    internal enum VertAlign
    {
        Top = 0,
        Middle = 1,
        Bottom = 2,
    }
}
