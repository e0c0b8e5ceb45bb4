/*
 * Builds the trade app's tab view models from injected factories in two steps and owns all of
 * them. The constructor creates the watchlist tab at once. InitializeFullTabs later creates the
 * other seven tabs and places the existing watchlist tab second. Dispose walks both sets and
 * disposes each distinct tab once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Apps.TradeApp.Charts;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.Transactions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base.Tabs;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

/// <summary>
/// The tabs of the trade app. The light set is the watchlist alone, created at once so the first
/// screen shows quickly; the full set adds the other tabs in <see cref="TradeTabs"/> order and
/// keeps the same watchlist instance.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(ITradeTabsProvider))]
public sealed class TradeTabsProvider : ITradeTabsProvider
{
    private readonly Func<IChartsTabViewModel> _chartsTabViewModelFactory;
    private readonly Func<IMainPositionsTabViewModel> _positionsTabViewModelFactory;
    private readonly Func<IOrdersTabViewModel> _ordersTabViewModelFactory;
    private readonly Func<IPriceAlertsTabViewModel> _priceAlertsTabViewModelFactory;
    private readonly Func<IMainHistoryTabViewModel> _historyTabViewModelFactory;
    private readonly Func<ITransactionsTabViewModel> _transactionsTabViewModelFactory;
    private readonly Func<IMainBonusesTabViewModel> _bonusesTabViewModelFactory;
    /// <summary>
    /// Set by Dispose. Once it is set, InitializeFullTabs creates no more tabs and a second Dispose
    /// does nothing.
    /// </summary>
    private bool _isDisposed;

    public TradeTabsProvider(Func<IWatchlistTabViewModel> watchlistTabViewModelFactory,
                             Func<IChartsTabViewModel> chartsTabViewModelFactory,
                             Func<IMainPositionsTabViewModel> positionsTabViewModelFactory,
                             Func<IOrdersTabViewModel> ordersTabViewModelFactory,
                             Func<IPriceAlertsTabViewModel> priceAlertsTabViewModelFactory,
                             Func<IMainHistoryTabViewModel> historyTabViewModelFactory,
                             Func<ITransactionsTabViewModel> transactionsTabViewModelFactory,
                             Func<IMainBonusesTabViewModel> bonusesTabViewModelFactory)
    {
        _chartsTabViewModelFactory = chartsTabViewModelFactory;
        _positionsTabViewModelFactory = positionsTabViewModelFactory;
        _ordersTabViewModelFactory = ordersTabViewModelFactory;
        _priceAlertsTabViewModelFactory = priceAlertsTabViewModelFactory;
        _historyTabViewModelFactory = historyTabViewModelFactory;
        _transactionsTabViewModelFactory = transactionsTabViewModelFactory;
        _bonusesTabViewModelFactory = bonusesTabViewModelFactory;

        // The watchlist factory is called here and not kept, so the provider only ever has one
        // watchlist tab.
        LightTabs = [watchlistTabViewModelFactory()];
        // Both properties point at the same one-element array until the full set is built.
        FullTabs = LightTabs;
    }

    public ITabViewModel[] LightTabs { get; }

    /// <summary>
    /// Equal to <see cref="LightTabs"/> until <see cref="InitializeFullTabs"/> has completed.
    /// </summary>
    public ITabViewModel[] FullTabs { get; private set; }

    public Task InitializeFullTabs(IPublicCancellationToken cancellationToken)
    {
        // The length check makes the build run only once. Before it both sets hold one tab and
        // afterwards the full set holds eight, so a second call returns at once.
        if (_isDisposed || cancellationToken.IsCanceled || FullTabs.Length > LightTabs.Length)
        {
            return Task.CompletedTask;
        }

        // The watchlist tab is moved into the full set rather than recreated, so the tab already
        // shown stays the same object.
        var watchlistTab = LightTabs[0];
        FullTabs =
        [
            AsTab(_chartsTabViewModelFactory()),
            watchlistTab,
            AsTab(_positionsTabViewModelFactory()),
            _ordersTabViewModelFactory(),
            _priceAlertsTabViewModelFactory(),
            AsTab(_historyTabViewModelFactory()),
            _transactionsTabViewModelFactory(),
            _bonusesTabViewModelFactory(),
        ];
        // All the factories run synchronously, so the returned task is already complete.
        return Task.CompletedTask;
    }

    /// <summary>
    /// The chart, positions and history tab interfaces do not derive from ITabViewModel, but
    /// their view models are tabs.
    /// </summary>
    private static ITabViewModel AsTab(object tabViewModel) =>
        tabViewModel as ITabViewModel
     ?? throw new InvalidOperationException($"{tabViewModel.GetType().Name} is not a tab view model");

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        // The watchlist tab sits in both sets, and before the full build both sets are the same
        // array, so Distinct keeps it from being disposed twice. Before the build, W concatenated
        // with W gives W alone. After the build, nine entries give eight tabs.
        foreach (var tab in FullTabs.Concat(LightTabs).Distinct())
        {
            tab.Dispose();
        }
    }
}
