/*
 * A palette of five rows of five colours each, along with a read-only flattened list of its
 * colours.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

public interface IColorPalette
{
    IColorPaletteRow Row1 { get; }
    IColorPaletteRow Row2 { get; }
    IColorPaletteRow Row3 { get; }
    IColorPaletteRow Row4 { get; }
    IColorPaletteRow Row5 { get; }
    IReadOnlyList<Argb> ColorsFlattened { get; }
}
