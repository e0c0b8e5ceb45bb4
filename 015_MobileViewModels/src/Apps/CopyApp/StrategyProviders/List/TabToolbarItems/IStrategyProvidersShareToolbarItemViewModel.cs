/*
 * Contract of the share toolbar item: its kind, visibility, a command and an optional title, with
 * change notification; only the title may be null.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Services;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;

public interface IStrategyProvidersShareToolbarItemViewModel : INotifyPropertyChanged, IDisposable, IToolbarItemViewModel
{
    TabToolbarItemKind Kind { get; }
    bool IsVisible { get; }
    IMobileCommand Command { get; }
    string? Title { get; }
}
