/*
 * Contract for a stake input: size values and a label, with change notification and disposal.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Controls.SizeControl.StakeControl;

public interface IStakeViewModel : IViewModel, INotifyPropertyChanged, ISizeValuesViewModel, IDisposable
{
    string Label { get; }
}
