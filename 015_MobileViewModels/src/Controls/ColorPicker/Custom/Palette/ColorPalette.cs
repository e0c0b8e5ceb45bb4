/*
 * Immutable snapshot of the custom picker's seven palette colors, passed between
 * CustomColorsPaletteService and CustomColorPickerViewModel; slot order Color1 to Color7 is the
 * order restored into swatches and written back on persist.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Palette;

public readonly struct ColorPalette
{
    public ColorPalette(Argb color1,
                        Argb color2,
                        Argb color3,
                        Argb color4,
                        Argb color5,
                        Argb color6,
                        Argb color7)
    {
        Color1 = color1;
        Color2 = color2;
        Color3 = color3;
        Color4 = color4;
        Color5 = color5;
        Color6 = color6;
        Color7 = color7;
    }

    public Argb Color1 { get; }

    public Argb Color2 { get; }

    public Argb Color3 { get; }

    public Argb Color4 { get; }

    public Argb Color5 { get; }

    public Argb Color6 { get; }

    public Argb Color7 { get; }
}
