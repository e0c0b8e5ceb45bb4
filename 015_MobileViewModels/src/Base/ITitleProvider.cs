/*
 * Optional, possibly null title, with property change notification for bindings.
 */
using System.ComponentModel;

namespace Mobile.ViewModels.Base;

public interface ITitleProvider : INotifyPropertyChanged
{
    string? Title { get; }
}
