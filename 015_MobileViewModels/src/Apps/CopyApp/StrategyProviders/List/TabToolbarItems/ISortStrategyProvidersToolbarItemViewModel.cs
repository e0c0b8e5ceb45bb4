/*
 * Contract of the sort item in the strategies toolbar: its kind, visibility, command and title,
 * with change notification.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.LocalizedStrings;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

public interface ISortStrategyProvidersToolbarItemViewModel : INotifyPropertyChanged, IDisposable, IToolbarItemViewModel
{
    TabToolbarItemKind Kind { get; }
    bool IsVisible { get; }
    /// <summary>
    /// Command and Title are non-nullable here, unlike on the add-to-favourites item.
    /// </summary>
    IMobileCommand Command { get; }
    string Title { get; }
}
