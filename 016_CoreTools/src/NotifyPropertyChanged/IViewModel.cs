using System.ComponentModel;

namespace Core.Tools.NotifyPropertyChanged;

/// <summary>
/// An object whose property changes can be raised from outside, e.g. by the fields that hold its
/// values.
/// </summary>
public interface IViewModel : INotifyPropertyChanged
{
    void RaisePropertyChanged(string propertyName);
}
