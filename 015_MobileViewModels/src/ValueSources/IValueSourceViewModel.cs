using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.ValueSources;

/// <summary>
/// A bindable view of a value source: Value is the source's current value, and a change of it is
/// announced through PropertyChanged.
/// </summary>
public interface IValueSourceViewModel<out T> : IViewModel, INotifyPropertyChanged, IDisposable
{
    T Value { get; }
}
