/*
 * Supplies the fixed palette shown by the standard color picker: twenty-five hard-coded colors in
 * five rows of five. Nothing is cached or stored, so each call to GetColorPalette builds a new
 * palette from the same literals. The InstanceKind.New export gives every importer its own
 * provider. StandardColorPickerViewModel asks for this palette once in its constructor and builds
 * one row view model per row.
 */
using Core.Container;
using Core.Tools.System;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker;

[Export(InstanceKind.New, typeof(IStandardColorPaletteProvider))]
public class ColorPaletteProvider : IStandardColorPaletteProvider
{
    public IColorPalette GetColorPalette()
    {
        // Each row takes exactly five colors, matching the five swatch view models a standard row
        // creates. The standard picker selects by exact Argb equality, so a current color not
        // among these twenty-five matches nothing, and the picker falls back to the first swatch
        // of its first row.
        ColorPaletteRow row1 = new(Argb.From(0xFF, 0xFF, 0x9E, 0x80),
                                   Argb.From(0xFF, 0xFF, 0x17, 0x44),
                                   Argb.From(0xFF, 0x00, 0xB8, 0xD4),
                                   Argb.From(0xFF, 0xFF, 0x40, 0x81),
                                   Argb.From(0xFF, 0xC5, 0x11, 0x62));
        ColorPaletteRow row2 = new(Argb.From(0xFF, 0xFF, 0xAB, 0x40),
                                   Argb.From(0xFF, 0xDD, 0x2C, 0x00),
                                   Argb.From(0xFF, 0x00, 0xBF, 0xA5),
                                   Argb.From(0xFF, 0xE0, 0x40, 0xFB),
                                   Argb.From(0xFF, 0xAA, 0x00, 0xFF));
        ColorPaletteRow row3 = new(Argb.From(0xFF, 0xFF, 0xD6, 0x00),
                                   Argb.From(0xFF, 0xFF, 0x6D, 0x00),
                                   Argb.From(0xFF, 0x1D, 0xE9, 0xB6),
                                   Argb.From(0xFF, 0x8C, 0x9E, 0xFF),
                                   Argb.From(0xFF, 0x62, 0x00, 0xEA));
        ColorPaletteRow row4 = new(Argb.From(0xFF, 0xA1, 0x88, 0x7F),
                                   Argb.From(0xFF, 0x6D, 0x4C, 0x41),
                                   Argb.From(0xFF, 0x00, 0xC8, 0x53),
                                   Argb.From(0xFF, 0x00, 0x91, 0xEA),
                                   Argb.From(0xFF, 0x30, 0x4F, 0xFE));
        ColorPaletteRow row5 = new(Argb.From(0xFF, 0x90, 0xA4, 0xAE),
                                   Argb.From(0xFF, 0x54, 0x6E, 0x7A),
                                   Argb.From(0xFF, 0xAE, 0xEA, 0x00),
                                   Argb.From(0xFF, 0x80, 0xD8, 0xFF),
                                   Argb.From(0xFF, 0x2C, 0xA3, 0xEA));

        return new ColorPalette(row1,
                                row2,
                                row3,
                                row4,
                                row5);
    }
}
