using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Custom;

/// <summary>
/// Opens the custom colour picker. The chosen colour goes to colorOwner; defaultColor is the colour
/// the reset command returns to and currentColor the one the picker starts from.
/// </summary>
public interface ICustomColorSelectionService
{
    void ShowColorPalette(IColorOwner? colorOwner, Argb? defaultColor, Argb? currentColor);
}
