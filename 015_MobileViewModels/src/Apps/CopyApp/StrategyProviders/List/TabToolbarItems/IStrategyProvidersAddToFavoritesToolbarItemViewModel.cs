/*
 * Contract of the add-to-favourites toolbar item: its kind, visibility, an optional command and an
 * optional title, with change notification.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Core.Tools.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

public interface IStrategyProvidersAddToFavoritesToolbarItemViewModel : INotifyPropertyChanged, IDisposable, IToolbarItemViewModel
{
    TabToolbarItemKind Kind { get; }
    bool IsVisible { get; }
    /// <summary>
    /// Both Command and Title may be null, so bindings must handle an item with neither.
    /// </summary>
    IMobileCommand? Command { get; }
    string? Title { get; }
}
