/*
 * Toolbar item with a kind, a visibility flag, a command and a title. It notifies changes and is
 * disposable.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;

namespace Mobile.ViewModels.Base.TabToolbarItems;

public interface IToolbarItemViewModel : INotifyPropertyChanged, IDisposable
{
    TabToolbarItemKind Kind { get; }
    bool IsVisible { get; }
    IMobileCommand Command { get; }
    string Title { get; }
}
