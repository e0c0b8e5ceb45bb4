/*
 * Shows a colour palette for an owner; both the owner and the default colour may be null.
 */
using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker;

public interface IColorSelectionService
{
    void ShowColorPalette(IColorOwner? colorHolder, Argb? defaultColor);
}
