/*
 * Color area model holding the scale, main and current colors, and positions; SetPosition and
 * SetColor update it from either side, and CurrentColorChanged notifies listeners.
 */
using Core.Tools.Chart;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Custom.Models;

public interface IColorArea
{
    IColorScale ColorScale { get; }

    Argb MainArgb { get; }

    Argb CurrentArgb { get; }

    Point ColorAreaPosition { get; }

    double ColorScalePosition { get; }

    void SetPosition(double colorScalePosition, in Point colorAreaPosition);

    void SetColor(in Argb argb);

    event Action CurrentColorChanged;
}
