/*
 * One selectable color swatch with a settable color and selection, a select command, and a
 * WasSelected event that passes the swatch itself.
 */
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.System;

namespace Mobile.ViewModels.Controls.ColorPicker;

public interface IColorViewModel : INotifyPropertyChanged,
    IDisposable
{
    Argb Argb { get; set; }

    IMobileCommand SelectCommand { get; }

    bool IsSelected { get; set; }

    event Action<IColorViewModel> WasSelected;
}
