/*
 * Size control view model for lots, adding a display label.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.SizeControl.LotsControl;

public interface ILotsViewModel : IViewModel, INotifyPropertyChanged, ISizeValuesViewModel, IDisposable
{
    string Label { get; }
}
