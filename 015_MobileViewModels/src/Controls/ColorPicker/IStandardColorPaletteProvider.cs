/*
 * Declares the single call that supplies the standard color palette.
 */
using Core.Tools.System;
using Mobile.ViewModels.Dialogs.ColorPicker.Standard.Palette;

namespace Mobile.ViewModels.Controls.ColorPicker;

public interface IStandardColorPaletteProvider
{
    IColorPalette GetColorPalette();
}
