/*
 * Holds five colors that are set once in the constructor and read through get-only properties, and
 * the palette reads them in Color1 to Color5 order.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

public class ColorPaletteRow : IColorPaletteRow
{
    public ColorPaletteRow(Argb color1, Argb color2, Argb color3, Argb color4, Argb color5)
    {
        Color1 = color1;
        Color2 = color2;
        Color3 = color3;
        Color4 = color4;
        Color5 = color5;
    }

    public Argb Color1 { get; }

    public Argb Color2 { get; }

    public Argb Color3 { get; }

    public Argb Color4 { get; }

    public Argb Color5 { get; }
}
