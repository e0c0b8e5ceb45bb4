/*
 * A color scale given as a read-only list of color ranges.
 */
using System.Collections.Generic;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public interface IColorScale
{
    IReadOnlyList<ColorRange> ColorRanges { get; }
}
