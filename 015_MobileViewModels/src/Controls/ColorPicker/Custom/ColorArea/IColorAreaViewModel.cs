/*
 * View model over a color area: main and current colors, the color scale, and settable area and
 * scale positions.
 */
using Core.Tools.Chart;
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.ColorArea;

public interface IColorAreaViewModel : IDisposable
{
    Argb CurrentArgb { get; }
    Argb MainArgb { get; }

    IReadOnlyList<ColorRange> ColorScale { get; }

    Point ColorAreaPosition { get; set; }

    double ColorScalePosition { get; set; }

    /// <summary>
    /// The in modifier passes the color by read-only reference, and the method resets the current
    /// color to it.
    /// </summary>
    void ResetCurrentColor(in Argb argb);
}
