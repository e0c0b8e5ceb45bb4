/*
 * Shows a standard colour palette for an owner; both the owner and the default colour may be null.
 */
using System;
using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker.Standard;

public interface IStandardColorSelectionService
{
    void ShowColorPalette(IColorOwner? colorOwner, Argb? defaultColor);
}
