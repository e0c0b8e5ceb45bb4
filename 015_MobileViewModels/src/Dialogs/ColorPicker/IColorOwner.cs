using Core.Tools.System;

namespace Mobile.ViewModels.Dialogs.ColorPicker;

/// <summary>
/// Receives the colour chosen in a colour picker. Pickers call it from the main thread; an owner
/// that touches views marshals the change itself.
/// </summary>
public interface IColorOwner
{
    void SetColorThreadSafe(Argb argb);
}
