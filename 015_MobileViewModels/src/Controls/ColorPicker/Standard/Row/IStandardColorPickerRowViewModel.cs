/*
 * One row of five swatches that can report its selection, set it, or deselect all swatches.
 */
using System.ComponentModel;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard.Row;

public interface IStandardColorPickerRowViewModel : INotifyPropertyChanged,
    IDisposable
{
    IColorViewModel ColorViewModel1 { get; }
    IColorViewModel ColorViewModel2 { get; }
    IColorViewModel ColorViewModel3 { get; }
    IColorViewModel ColorViewModel4 { get; }
    IColorViewModel ColorViewModel5 { get; }
    /// <summary>
    /// Follows the try pattern: a bool result plus a nullable out color.
    /// </summary>
    bool TryGetSelectedColor(out Argb? argb);
    bool TrySelectColor(Argb argb);
    /// <summary>
    /// Passes the row itself, so a parent listening to several rows knows which one fired.
    /// </summary>
    event Action<IStandardColorPickerRowViewModel> WasSelected;
    void DeselectAll();
}
