/*
 * Supplies the tabs of a strategy provider details page as an array.
 * StrategyProviderDetailsTabbedViewModel builds one per provider context and adds its Tabs. It
 * falls back to Tabs[0] when the desired tab is missing and disposes this provider when it
 * releases the strategy provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Copy.Positions;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Apps.CopyApp.Positions;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Description;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details.Tabs.Overview;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.TabToolbarItems;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Navigation.Registry;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

public interface IStrategyProviderDetailsTabsProvider : IDisposable
{
    ITabViewModel[] Tabs { get; }
}
