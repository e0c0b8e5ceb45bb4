/*
 * Holds a five by five grid of colors as five rows, and builds a flat, row-major list of all 25
 * once, in the constructor. The rows are get-only, so the flat list is not rebuilt after
 * construction.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

public class ColorPalette : IColorPalette
{
    public ColorPalette(
        IColorPaletteRow row1,
        IColorPaletteRow row2,
        IColorPaletteRow row3,
        IColorPaletteRow row4,
        IColorPaletteRow row5
    )
    {
        Row1 = row1;
        Row2 = row2;
        Row3 = row3;
        Row4 = row4;
        Row5 = row5;

        // Row 1's five colors come first, then row 2's, and so on. For example, Row3.Color2 lands
        // at index (3-1)*5 + (2-1) = 11.
        ColorsFlattened =
            new[] { Row1, Row2, Row3, Row4, Row5 }
                .SelectMany(RowToColors)
                .ToArray();
    }

    public IColorPaletteRow Row1 { get; }

    public IColorPaletteRow Row2 { get; }

    public IColorPaletteRow Row3 { get; }

    public IColorPaletteRow Row4 { get; }

    public IColorPaletteRow Row5 { get; }

    public IReadOnlyList<Argb> ColorsFlattened { get; }


    /// <summary>
    /// Yields a row's colors in column order, which fixes the order within each row of the flat
    /// list.
    /// </summary>
    private static IEnumerable<Argb> RowToColors(IColorPaletteRow row)
    {
        yield return row.Color1;
        yield return row.Color2;
        yield return row.Color3;
        yield return row.Color4;
        yield return row.Color5;
    }
}
