using Core.Container;
using Mobile.Domain.Application;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Deals;
using Mobile.Domain.Time;
using Mobile.Domain.Trade.History;
using Mobile.Domain.Trading.Orders;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Orders.Modify;
using Mobile.ViewModels.Apps.TradeApp.TradeTabs;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

public class TradeTabsTests
{
    private readonly Navigation _navigation = new();
    private readonly MobileRelayCommandFactory _commands = new(new Lazy<Services.Progress.IFullScreenProgressService>(() => null));

    // Other tests leave a stand-in main-thread dispatcher that runs nothing; the commands here run on the calling thread.
    public TradeTabsTests() => Core.Tools.InfrastructureServices.MainThreadDispatcher = null;

    [Fact]
    public void A_pending_order_row_opens_the_orders_modify_page()
    {
        new PendingOrderViewModel(Stub.Of<IOrder>(("Id", 7L)), _navigation, _commands).ModifyCommand.Execute();

        Assert.Equal(typeof(ModifyPendingOrderViewModel), _navigation.Pushed);
        Assert.Equal(7L, Assert.IsType<ModifyPendingOrderViewModelParameters>(_navigation.Parameter).OrderId);
    }

    [Fact]
    public void A_deal_row_opens_the_deals_details()
    {
        new DealViewModel(Stub.Of<IClosingLightDeal>(("Id", 31L)), _navigation, _commands).ShowDetailsCommand.Execute();

        Assert.Equal(typeof(DealDetailsViewModel), _navigation.Pushed);
        Assert.Equal(31L, Assert.IsType<DealDetailsViewModelParameters>(_navigation.Parameter).DealId);
    }

    /// <summary>
    /// The History tab's custom range (the 10th to the 12th) loads its deals up to the end of its last day, which the
    /// tab shows.
    /// </summary>
    [Fact]
    public void A_custom_history_range_loads_the_deals_of_its_last_day()
    {
        var day = new DateTime(2026, 12, 10, 0, 0, 0, DateTimeKind.Utc);
        var calculator = new ClosingLightDealRangeCalculator(Stub.Of<IUserTimeService>(("IsReady", true),
            ("UserTimeToUtc", (Func<object[], object>)(args => DateTime.SpecifyKind((DateTime)args[0], DateTimeKind.Utc)))));
        var settings = new ImmutableHistoryFilterSymbolSettings(HistoryFilterPeriod.CustomRange, default, default, day, day.AddDays(2).AddHours(15));

        var range = calculator.CalculateRangeForRequestIncludingCache(new DateTime(2026, 12, 15, 12, 0, 0, DateTimeKind.Local),
            day.AddDays(12), day.AddDays(-30), [settings]);

        Assert.Equal((day, day.AddDays(3)), range);
    }

    /// <summary>
    /// The History tab's list (all symbols) is filtered again once its date range service becomes ready, so deals loaded
    /// before that are listed.
    /// </summary>
    [Fact]
    public void The_history_list_is_filtered_again_once_its_date_range_is_ready()
    {
        Action readyChanged = null;
        var changed = 0;
        using var filter = new AllSymbolsHistoryFilter(Stub.Of<IHistoryFilterSettingsStorage>(),
            Stub.Of<IHistoryFilterDateRangeService>(("add_IsReadyChanged", (Func<object[], object>)(args => readyChanged = (Action)args[0]))));
        filter.Changed += () => changed++;

        readyChanged?.Invoke();

        Assert.Equal(1, changed);
    }

    /// <summary>
    /// Leaving the trade app disposes its tabs; the trade app opened again (a new tabs provider from the program's
    /// container) gets a watchlist tab of its own, not the disposed one.
    /// </summary>
    [Fact]
    public void The_trade_app_opened_again_gets_a_watchlist_tab_of_its_own()
    {
        var container = new ExportContainer([typeof(TradeTabsProvider).Assembly]);
        container.RegisterInstance(Stub.Of<IMainApplicationInitializedSignalService>(("Initialized", Task.CompletedTask)));
        container.RegisterInstance(Stub.Of<IWatchlistSymbolListViewModel>());
        container.RegisterInstance(Stub.Of<IWatchlistHeaderViewModel>());
        container.RegisterInstance(Stub.Of<ICreateOrderActionButtonViewModelFactory>(("Create", Stub.Of<Controls.ActionButton.IActionButtonViewModel>())));
        container.RegisterInstance(Stub.Of<IWatchlistTabViewModelToolbarItemsProvider>());

        var left = container.Resolve<ITradeTabsProvider>();
        left.Dispose();
        var reopened = container.Resolve<ITradeTabsProvider>();

        Assert.IsAssignableFrom<IWatchlistTabViewModel>(reopened.LightTabs[0]);
        Assert.NotSame(left.LightTabs[0], reopened.LightTabs[0]);
    }

    /// <summary>
    /// With bonuses and a deposit asset not known yet: balance, free margin, bonuses and trading
    /// sessions; a click goes to the next page and past the last back to the first.
    /// </summary>
    [Fact]
    public void The_balance_line_pages_through_balance_free_margin_bonuses_and_sessions()
    {
        var pages = new BalanceLineStateManager(new BalanceLineStateMemento(), Stub.Of<IBonusesExistValueSource>(("Value", true)), Stub.Of<IDepositAssetProvider>());
        var shown = new List<BalanceLineState> { pages.State };
        for (var i = 0; i < 4; i++)
        {
            pages.NextPage();
            shown.Add(pages.State);
        }

        Assert.Equal(new[]
        {
            BalanceLineState.BalancePage, BalanceLineState.FreeMarginPage, BalanceLineState.BonusesPage, BalanceLineState.TradingSessionsPage,
            BalanceLineState.BalancePage,
        }, shown);
    }

    private sealed class Navigation : INavigationService
    {
        public Type Pushed { get; private set; }
        public object Parameter { get; private set; }
        public void Push(INavigatableViewModel viewModel) => throw new NotSupportedException();
        public void Push(Type viewModelType, object parameter = null) => (Pushed, Parameter) = (viewModelType, parameter);
        public void SetBackStack(IBackStackConfiguration backStackConfiguration) => throw new NotSupportedException();
        public void SetBackStack(Type viewModelType, object parameter = null) => throw new NotSupportedException();
        public void TryDisposeAndClose(INavigatableViewModel viewModel) => throw new NotSupportedException();
        public bool CanCloseWithoutKillApp() => true;
        public event Action BeforeNavigate { add { } remove { } }
        public event Action NavigationEnded { add { } remove { } }
    }
}
