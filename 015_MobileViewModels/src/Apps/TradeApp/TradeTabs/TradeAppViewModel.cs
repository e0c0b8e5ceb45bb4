/*
 * Builds the trade app's tabs in two phases from a tabs provider that is only created when first
 * needed. The first initialization adds the provider's light tabs, runs the base initialization,
 * waits for the full tabs and then swaps them in. A flag set before the first await makes every
 * later initialization skip tab setup and only run the base initialization. Whenever the
 * parameters carry a funds action, the external funds page is started without waiting for it. The
 * view model owns the provider, the plugin buttons and the alert panel, and disposes all three.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Localization;
using Mobile.Domain.Plugin;
using Mobile.Domain.Services.App;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Apps.TradeApp.Bonuses;
using Mobile.ViewModels.Apps.TradeApp.Charts;
using Mobile.ViewModels.Apps.TradeApp.History;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.Positions;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.Transactions;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Plugins.PluginsPanel;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.TradeApp.TradeTabs;

/// <summary>
/// The trade app. It first shows the light tabs of the tabs provider, then replaces them with
/// the full tabs once those are initialized; the desired tab kind is applied to whichever tab set
/// first contains it. Above the tabs, the buttons of the plugins marked for the trade tabs (each opens its sheet in the
/// trade tab placement) and the alert banner.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(TradeAppViewModel), typeof(ITradeAppViewModel))]
public class TradeAppViewModel : TabbedPageViewModel<TradeAppViewModelParameters, TradeTabs>, ITradeAppViewModel
{
    /// <summary>
    /// Maps each of the eight tab kinds to the interface of its tab view model and reaches the base
    /// class through TabKindToViewModelTypeDictionary. Because the map is static, every instance
    /// shares one read-only lookup.
    /// </summary>
    private static readonly Dictionary<TradeTabs, Type> _tabKindToViewModelType = new()
    {
        [TradeTabs.Chart] = typeof(IChartsTabViewModel),
        [TradeTabs.Watchlists] = typeof(IWatchlistTabViewModel),
        [TradeTabs.Positions] = typeof(IMainPositionsTabViewModel),
        [TradeTabs.Orders] = typeof(IOrdersTabViewModel),
        [TradeTabs.PriceAlerts] = typeof(IPriceAlertsTabViewModel),
        [TradeTabs.History] = typeof(IMainHistoryTabViewModel),
        [TradeTabs.Transactions] = typeof(ITransactionsTabViewModel),
        [TradeTabs.Bonuses] = typeof(IMainBonusesTabViewModel),
    };

    private readonly Lazy<IOpenFundsManagementInExternalBrowserService> _openFundsManagementInExternalBrowserService;
    /// <summary>
    /// Lazy, so the provider is created only on the first initialization, and with it the watchlist
    /// tab that the provider builds in its constructor.
    /// </summary>
    private readonly Lazy<ITradeTabsProvider> _tradeTabsProvider;
    /// <summary>
    /// Set on the first initialization before any await, so an initialization that starts while the
    /// first is still awaiting skips tab setup.
    /// </summary>
    private bool _areTabsSetUp;

    public TradeAppViewModel(
        Lazy<ITradeTabsProvider> tradeTabsProvider,
        Lazy<IOpenFundsManagementInExternalBrowserService> openFundsManagementInExternalBrowserService,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        IScreenAnalyticService screenAnalyticService,
        ICurrentCultureService currentCultureService,
        IValidationAdapterFactory validationAdapterFactory,
        IPluginButtonsControlViewModelFactory pluginButtonsControlViewModelFactory,
        ITradeTabsPluginsFilter tradeTabsPluginsFilter,
        Func<IAlertsPanelViewModel> alertsPanelViewModelFactory,
        IBuildConfiguration buildConfiguration)
        : base(
            mainThreadDispatcher,
            privateCancellationTokenFactory,
            fluidOnBoardingRibbonViewModelFactory,
            screenAnalyticService,
            currentCultureService,
            validationAdapterFactory)
    {
        _tradeTabsProvider = tradeTabsProvider;
        _openFundsManagementInExternalBrowserService = openFundsManagementInExternalBrowserService;
        // The plugin button control is created and disposed even when this flag hides it.
        IsPluginButtonsControlVisible = buildConfiguration.ShowWebviewPlugins;
        PluginButtonsControl = pluginButtonsControlViewModelFactory.Create(tradeTabsPluginsFilter, PluginPlacement.TradeTabBottomSheet, null);
        Alerts = alertsPanelViewModelFactory();
    }

    public IPluginButtonsControlViewModel PluginButtonsControl { get; }

    public IAlertsPanelViewModel Alerts { get; }

    public bool IsPluginButtonsControlVisible { get; }

    /// <summary>
    /// Navigating to the trade app again only selects the requested tab.
    /// </summary>
    public override bool IsSecondInitializationAllowed => true;

    public override string Title => AppKind.Trade.ToAppName();

    protected override Dictionary<TradeTabs, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

    protected override async Task InitializeAsync(TradeAppViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        // A deposit or withdrawal page asked for (a funds link) opens over the trade app while it sets up its tabs.
        if (parameters?.FundsManagementAction is { } fundsManagementAction)
        {
            // The four withdrawal actions (demo or live, external browser or broker OAuth) open
            // the Withdrawal tab. Every other action, the deposit ones included, opens Deposits.
            var isWithdrawal = fundsManagementAction is FundsManagementAction.OpenDemoWithdrawalInExternalBrowser or FundsManagementAction.OpenLiveWithdrawalInExternalBrowser
                or FundsManagementAction.OpenDemoWithdrawalBrokerOAuth or FundsManagementAction.OpenLiveWithdrawalBrokerOAuth;
            // The call is not awaited, so the tab setup below does not wait for the funds page.
            _openFundsManagementInExternalBrowserService.Value.TryOpenFundsManagementInExternalBrowser(AppKind.FundsManagement,
                new FundsManagementViewModelParameters { DesiredTabKind = isWithdrawal ? FundsManagementTabKind.Withdrawal : FundsManagementTabKind.Deposits },
                cancellationToken).IgnoreResult();
        }

        if (!_areTabsSetUp)
        {
            _areTabsSetUp = true;
            // Reading Value creates the provider here, and the provider builds the watchlist tab
            // at once.
            var tradeTabsProvider = _tradeTabsProvider.Value;
            AddTabs(tradeTabsProvider.LightTabs);
            await base.InitializeAsync(parameters, cancellationToken);
            // If the token is canceled here, the full tabs are never loaded. Because the flag is
            // already set, a later initialization will not load them either.
            if (cancellationToken.IsCanceled)
            {
                return;
            }

            // Completes synchronously in the provider shown. It does nothing if the provider is
            // disposed, the token is canceled or the full set is already built.
            await tradeTabsProvider.InitializeFullTabs(cancellationToken);
            if (cancellationToken.IsCanceled)
            {
                return;
            }

            // Replaces the light tabs with the eight full tabs. The watchlist tab is the same
            // instance in both sets.
            SetUpTabs(tradeTabsProvider.FullTabs);
            return;
        }

        // Second and later initializations, which IsSecondInitializationAllowed permits, keep the
        // existing tabs and only run the base initialization with the new parameters.
        await base.InitializeAsync(parameters, cancellationToken);
    }

    public override void Dispose()
    {
        // The provider disposes every tab it made, so it only needs releasing if the first
        // initialization ever created it.
        _tradeTabsProvider.DisposeIfCreated();
        PluginButtonsControl.Dispose();
        Alerts.Dispose();
        base.Dispose();
    }
}
