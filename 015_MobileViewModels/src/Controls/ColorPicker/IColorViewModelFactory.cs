/*
 * Creates a swatch view model for a color passed by read-only reference.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker;

public interface IColorViewModelFactory
{
    IColorViewModel Create(in Argb argb);
}
