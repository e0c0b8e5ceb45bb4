/*
 * Standard color picker laid out as five rows of swatches, with a query for the selected color.
 */
using System.ComponentModel;
using Core.Tools.System;
using Mobile.ViewModels.Controls.ColorPicker.Standard.Row;

namespace Mobile.ViewModels.Controls.ColorPicker.Standard;

public interface IStandardColorPickerViewModel : INotifyPropertyChanged,
    IDisposable
{
    IStandardColorPickerRowViewModel RowViewModel1 { get; }
    IStandardColorPickerRowViewModel RowViewModel2 { get; }
    IStandardColorPickerRowViewModel RowViewModel3 { get; }
    IStandardColorPickerRowViewModel RowViewModel4 { get; }
    IStandardColorPickerRowViewModel RowViewModel5 { get; }
    /// <summary>
    /// Returns Argb?, which leaves room for the case where no color is selected.
    /// </summary>
    Argb? GetSelectedColor();
}
