/*
 * Size control view model for a fake stake, adding a display label.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.SizeControl.FakeStakeControl;

public interface IFakeStakeViewModel : IViewModel, INotifyPropertyChanged, ISizeValuesViewModel, IDisposable
{
    string Label { get; }
}
