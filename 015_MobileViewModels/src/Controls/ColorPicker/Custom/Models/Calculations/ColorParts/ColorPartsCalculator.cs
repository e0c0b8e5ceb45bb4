/*
 * Ranks a colour's red, green and blue channels from largest to smallest and reads a single
 * channel from a colour. The ranking drives the scale-range lookup, and the single-channel reads
 * drive the reverse position calculation. Alpha is not part of the ranking.
 */
using System;
using Core.Container;
using Core.Tools.Collections;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models.Calculations.ColorParts;

[Export(typeof(IColorPartsCalculator))]
public class ColorPartsCalculator : IColorPartsCalculator
{
    public SortedColorParts SortColorParts(Argb argb)
    {
        var colorParts = new []
        {
            new ColorPartWithValue(ColorPart.Red, argb.R),
            new ColorPartWithValue(ColorPart.Green, argb.G),
            new ColorPartWithValue(ColorPart.Blue, argb.B)
        };

        var comparer = new RelayComparer<ColorPartWithValue>(CompareColorPartsDesc);
        Array.Sort(colorParts, comparer);

        // Example: (100,200,100) sorts to Green, Red, Blue, and grey (128,128,128) sorts to Red,
        // Green, Blue.
        return new SortedColorParts(colorParts[0].ColorPart, colorParts[1].ColorPart, colorParts[2].ColorPart);
    }

    public byte GetColorPart(in Argb argb, in ColorPart part)
    {
        switch (part)
        {
            case ColorPart.Red:
                return argb.R;
            case ColorPart.Green:
                return argb.G;
            case ColorPart.Blue:
                return argb.B;
            default:
                // Only the three colour channels are accepted; any other ColorPart value throws.
                throw new ArgumentOutOfRangeException(nameof(part), part, null);
        }
    }

    private static int CompareColorPartsDesc(ColorPartWithValue x, ColorPartWithValue y)
    {
        // Negating the ascending comparison puts larger channel values first.
        var valueCompare = checked(0 - x.Value.CompareTo(y.Value));

        // For items with the same value we need to sort absolute color part value. Since the list is sorted in reverse order (hence 0 - x)
        // it's not 100% sure our positions will be preserved. 
        if (valueCompare == 0)
        {
            return GetColorPartRelativeValue(x.ColorPart).CompareTo(GetColorPartRelativeValue(y.ColorPart));
        }

        return valueCompare;
    }

    /// <summary>
    /// A fixed tie-break order of red, green, blue makes equal channels always come out in the same
    /// order, whatever order the sort visits them in.
    /// </summary>
    private static int GetColorPartRelativeValue(ColorPart colorPart)
    {
        switch (colorPart)
        {
            case ColorPart.Red:
                return 0;
            case ColorPart.Green:
                return 1;
            case ColorPart.Blue:
                return 2;
            default:
                throw new ArgumentOutOfRangeException(nameof(colorPart), colorPart, null);
        }
    }

    byte IColorPartsCalculator.GetColorPart(in Argb argb, in ColorPart part) => GetColorPart(argb, part);
}
