/*
 * The history tab of copy deals. It holds a collection of deal rows kept on the UI thread, the
 * realized P/L as text with its sign and caption, and a loading status. It also carries the tab's
 * title, analytics id and toolbar items. OnCurrentCultureChanged is the tab's entry point when the
 * current culture changes.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.History;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Trading.Positions;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory.ToolbarItems;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Base.TabToolbarItems;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.Instrumentation;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.Domain.Repositories.Collections;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.DealsHistory;

public interface ICopyDealsHistoryTabViewModel : INotifyPropertyChanged, IDisposable, ITabViewModel
{
    UIThreadCollection<ICopyDealViewModel> Items { get; }
    string RealizedPLFormatted { get; }
    ProfitSign RealizedPLSign { get; }
    ILoadingStatusViewModel LoadingStatusViewModel { get; }
    string RealizedPLCaption { get; }
    string Title { get; }
    string AnalyticScreenId { get; }
    IReadOnlyCollection<IToolbarItemViewModel> TabToolbarItemViewModelCollection { get; }
    /// <summary>
    /// Takes no arguments, so the implementer reads the new culture itself.
    /// </summary>
    void OnCurrentCultureChanged();
}
