/*
 * Contract for a units input: size values and a label, with change notification and disposal.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.SizeControl.UnitsControl;

public interface IUnitsViewModel : IViewModel, INotifyPropertyChanged, ISizeValuesViewModel, IDisposable
{
    string Label { get; }
}
