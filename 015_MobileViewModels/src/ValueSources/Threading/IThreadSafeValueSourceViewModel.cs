/*
 * A covariant value view model that exposes the current Value and a ValueSourceInvalidated event.
 */
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.ValueSources.Threading;

public interface IThreadSafeValueSourceViewModel<out T> : IValueSourceViewModel<T>, IViewModel, INotifyPropertyChanged, IDisposable
{
    T Value { get; }
    event Action ValueSourceInvalidated;
}
