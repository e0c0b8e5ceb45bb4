/*
 * A view model with a settable expanded state that exposes IsExpandedChanged alongside
 * PropertyChanged.
 */
using System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Symbols
{
    public interface IExpandableViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        event Action IsExpandedChanged;
        bool IsExpanded { get; set; }
    }
}
