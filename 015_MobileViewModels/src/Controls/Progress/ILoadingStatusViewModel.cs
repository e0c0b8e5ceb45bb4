/*
 * Loading flag exposed both as a property and as IsLoadingChanged, an event without arguments.
 */
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;

namespace Mobile.ViewModels.Controls.Progress;

public interface ILoadingStatusViewModel : IViewModel,
    INotifyPropertyChanged,
    IDisposable
{
    bool IsLoading { get; }

    event Action IsLoadingChanged;
}
