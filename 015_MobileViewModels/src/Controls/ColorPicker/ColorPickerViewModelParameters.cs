/*
 * Carries the optional default and current colors into the color picker view models.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker;

public class ColorPickerViewModelParameters
{
    public Argb? DefaultColor { get; set; }

    public Argb? CurrentColor { get; set; }
}
