/*
 * Search bar state for the strategies tab: the text, its visibility, a command to hide it and the
 * filter the tab applies to its list.
 */
using System;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Filtering;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Search;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Tools.Extensions;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

public interface IStrategyProvidersTabSearchViewModel : INotifyPropertyChanged, IDisposable
{
    IMobileCommand HideFilterCommand { get; }
    bool IsSearchVisible { get; }
    string SearchText { get; set; }
    IRepositoryItemsFilter<IStrategyProvider> Filter { get; }
    /// <summary>
    /// The tab re-runs Filter over its list only when this event fires, so every text change must
    /// raise it.
    /// </summary>
    event Action<string>? SearchTextChanged;
}
