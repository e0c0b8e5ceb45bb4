/*
 * Decides whether the balance line may be shown for the screen currently on top of navigation,
 * ignoring overlays. It does this by checking the top view model type against a fixed set of
 * screen types that hide the line. A change of that top type is handled on the main thread: the
 * result is recomputed and stored for main-thread readers, then copied asynchronously to a second
 * field read on the UI thread, and then IsVisibleChanged fires. Main-thread readers may also
 * trigger the first computation lazily, and Dispose detaches from the navigation service.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.ViewModels.CId;
using Mobile.ViewModels.CId.Elronex;
using Mobile.ViewModels.Accounts;
using Mobile.ViewModels.Apps.TradeApp.News.Details;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Apps.FundsManagementApp;
using Mobile.ViewModels.Browser.HtmlViewer;
using Mobile.ViewModels.Browser.Internal;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Options;
using Mobile.ViewModels.CreateAccount.Demo;
using Mobile.ViewModels.CreateAccount.Live;
using Mobile.ViewModels.CreateAccount.Elronex;
using Mobile.ViewModels.Symbols.AffectedSymbols;
using Mobile.ViewModels.CreateAccount;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts;
using Mobile.ViewModels.Apps.TradeApp.PriceAlerts.SetPriceAlert;
using Mobile.ViewModels.CId.WebView;
using Mobile.ViewModels.Apps.CopyApp.Copying;
using Mobile.ViewModels.Chart.Drawings.DrawingSettings.Levels;
using Mobile.ViewModels.Chart.Drawings;
using Mobile.ViewModels.ErrorScreens.BrokerSiteIsNotAvailable;
using Mobile.ViewModels.Apps.TradeApp.Positions.CloseFilteredPositions;
using Mobile.ViewModels.MaintenanceMode;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.AppleHiddenEmailPage;
using Mobile.ViewModels.PickerPage;
using Mobile.ViewModels.PlatformDeactivatedPage;
using Mobile.ViewModels.Plugins.ManagePlugins;
using Mobile.ViewModels.Apps.CopyApp.Help;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.EmailStatements;
using Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;
using Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;
using Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List.Filter;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders;
using Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;
using Mobile.ViewModels.TestTools.HapticPattern;
using Mobile.ViewModels.Apps.TradeApp.FindAndAddTree;
using Mobile.ViewModels.Apps.TradeApp.FindSymbol;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;
using Mobile.ViewModels.Apps.TradeApp.News.Timeline;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Autochartists;
using Mobile.ViewModels.Apps.TradeApp.Autochartists.Details;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Details;
using Mobile.ViewModels.Chart.Targets.Bbsp.Details.Neutral;
using Mobile.ViewModels.Chart.Targets.Bbsp.Details.LongShort;
using Mobile.ViewModels.Chart.Targets.TradingCentral.Settings;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Settings;
using Mobile.ViewModels.ErrorScreens.InternetDisconnected;
using Mobile.ViewModels.Apps.CommonPages.EmbeddedWebView;
using Mobile.ViewModels.WhatsNew;
using Mobile.ViewModels.Apps.ChatApp;
using Mobile.ViewModels.Apps.CopyApp;
using Mobile.ViewModels.Apps.Invite.InviteTabs;
using Mobile.ViewModels.Apps.Invite.InviteLink;
using Mobile.ViewModels.FollowUs;

namespace Mobile.ViewModels.Controls.BalanceLine;

/// <summary>
/// Registered as a single instance, so every consumer shares one visibility state and one
/// subscription to the navigation service.
/// </summary>
[Export(InstanceKind.SingleInstance, typeof(IBalanceLineVisibleOnCurrentScreenService))]
public class BalanceLineVisibleOnCurrentScreenService : IBalanceLineVisibleOnCurrentScreenService
{
    private readonly ITopViewModelService _topViewModelService;
    private readonly IUIThreadDispatcher _uiThreadDispatcher;
    /// <summary>
    /// False until the IsVisible getter has computed a value itself; change events do not set it,
    /// so the first read after an event still recomputes once.
    /// </summary>
    private bool _isValueInitialized;
    /// <summary>
    /// Main-thread copy of the result, written only in UpdateIsVisible.
    /// </summary>
    private bool _isVisible;
    /// <summary>
    /// UI-thread copy of the result. It stays false until the first queued update has run on the UI
    /// dispatcher, so UI readers can briefly lag the main-thread value.
    /// </summary>
    private bool _isVisibleUIThread;
    /// <summary>
    /// Matched with IsAssignableFrom, so an entry hides the line for the listed type itself and for
    /// any view model type that implements or derives from it, not only for an exact match.
    /// </summary>
    private readonly IEnumerable<Type> _screensWithDisabledBalanceLine = new[]
    {
        typeof(ICreateDemoAccountFormViewModel),
        typeof(ICreateLiveAccountFormViewModel),
        typeof(IPhoneFullScreenChartViewModel),
        typeof(IIndicatorCollectionViewModel),
        typeof(IChartOptionsPageViewModel),
        typeof(IFundsManagementViewModel),
        typeof(CIdLoginViewModel),
        typeof(CIdCreateAccountViewModel),
        typeof(ElronexLoginViewModel),
        typeof(ElronexCreateAccountViewModel),
        typeof(ManageProfileViewModel),
        typeof(ElronexResetPasswordViewModel),
        typeof(ICreateOrderViewModel),
        typeof(ICreateNewAlertViewModel),
        typeof(ISettingsViewModel),
        typeof(IFindAndAddSymbolTreeViewModel),
        typeof(IEditWatchlistViewModel),
        typeof(IChatAppViewModel),
        typeof(ICopyAppViewModel),
        typeof(IDrawingCollectionViewModel),
        typeof(IMaintenanceModeViewModel),
        typeof(ISetEquityStopLossViewModel),
        typeof(IAddFundsViewModel),
        typeof(IRemoveFundsViewModel),
        typeof(IStopCopyingViewModel),
        typeof(ICloseFilteredPositionsViewModel),
        typeof(IBecomeStrategyProviderPageViewModel),
        typeof(INewsTimelineViewModel),
        typeof(INewsDetailsViewModel),
        typeof(IAutochartistDetailsViewModel),
        typeof(INewsDetailsViewModel),
        typeof(IStrategyProvidersFilterViewModel),
        typeof(IStartCopyingViewModel),
        typeof(IStrategyProviderDetailsTabbedViewModel),
        typeof(IFollowerDetailsViewModel),
        typeof(ITradingCentralTargetDetailsViewModel),
        typeof(IBbspNeutralTargetDetailsScreenViewModel),
        typeof(IBbspLongShortTargetDetailsScreenViewModel),
        typeof(ITargetSettingsViewModel),
        typeof(IAddIndicatorViewModel),
        typeof(IPeriodSelectorTabbedViewModel),
        typeof(BrowserViewModel),
        typeof(AppleHiddenEmailPageViewModel),
        typeof(TradingAccountsViewModel),
        typeof(ICreateLiveAccountViewModel),
        typeof(ICreateDemoAccountViewModel),
        typeof(IPickerViewModel),
        typeof(HtmlViewerViewModel),
        typeof(AffectedSymbolListViewModel),
        typeof(ICreateCrossBrokerAccountViewModel),
        typeof(IChartPriceAlertsViewModel),
        typeof(OAuthWebViewSignInViewModel),
        typeof(IDrawingLevelsListViewModel),
        typeof(IStartCopyingWarningPageViewModel),
        typeof(IAlgoAppViewModel),
        typeof(ICopyHelpViewModel),
        typeof(IInviteAppViewModel),
        typeof(IEmailStatementsViewModel),
        typeof(IRestartCopyingViewModel),
        typeof(IFollowUsViewModel),
        typeof(ISponsorProductsViewModel),
        typeof(IPlatformDeactivatedViewModel),
        typeof(IFindSymbolTreeViewModel),
        typeof(IWhatsNewViewModel),
        typeof(IInternetDisconnectedErrorScreenViewModel),
        typeof(IBrokerSiteIsNotAvailableErrorScreenViewModel),
        typeof(IHapticPatternViewModel),
        typeof(IManagePluginsViewModel),
        typeof(IEmbeddedWebViewViewModel)
    };

    public BalanceLineVisibleOnCurrentScreenService(ITopViewModelService topViewModelService, IUIThreadDispatcher uiThreadDispatcher)
    {
        _topViewModelService = topViewModelService;
        _uiThreadDispatcher = uiThreadDispatcher;
            
        // The handler recomputes on each change of the top non-overlay view model type; the
        // matching unsubscribe is in Dispose.
        _topViewModelService.TypeOfNavigatableViewModelExceptOverlaysChanged += RaiseIsVisibleOnCurrentBrokerConfigurationChanged;
    }
        
    public event Action? IsVisibleChanged;

    /// <summary>
    /// Main-thread view of visibility. It computes on first access when no value has been computed
    /// yet, so an early read still returns a current answer.
    /// </summary>
    public bool IsVisible
    {
        get
        {
            ThreadAssert.IsMain();

            if (!_isValueInitialized)
            {
                UpdateIsVisible();
                _isValueInitialized = true;
            }
                
            return _isVisible;
        }
    }

    /// <summary>
    /// UI-thread view that returns whatever the last completed dispatch copied; it never computes a
    /// value by itself.
    /// </summary>
    public bool IsVisibleUIThread
    {
        get
        {
            ThreadAssert.IsUI();
            return _isVisibleUIThread;
        }
    }

    /// <summary>
    /// Overridable; by default the navigation bar button follows the UI-thread visibility.
    /// </summary>
    public virtual bool IsButtonVisibleOnNavigationBar => IsVisibleUIThread;
        
    /// <summary>
    /// Runs on the main thread. The stored value is updated before subscribers are notified, so a
    /// handler that reads IsVisible sees the new result.
    /// </summary>
    protected void RaiseIsVisibleOnCurrentBrokerConfigurationChanged()
    {
        ThreadAssert.IsMain();
            
        UpdateIsVisible();
        IsVisibleChanged.Raise();
    }

    /// <summary>
    /// Overridable rule, so subclasses can change which screens show the line.
    /// </summary>
    protected virtual bool CalculateIsVisible()
    {
        ThreadAssert.IsMain();
            
        var topViewModelType = _topViewModelService.TypeOfNavigatableViewModelExceptOverlays;
            
        // When no top view model type is known, the line stays hidden.
        if (topViewModelType == null)
        {
            return false;
        }

        // Example: if the top type implements ISettingsViewModel, Any finds a match and the method
        // returns false; a type that matches no entry returns true.
        return !_screensWithDisabledBalanceLine.Any(screenType => screenType.IsAssignableFrom(topViewModelType));
    }

    private void UpdateIsVisible()
    {
        _isVisible = CalculateIsVisible();

        // The lambda reads _isVisible when it runs on the UI thread, not when it is queued. If
        // several updates are queued before the UI runs, each one copies the latest main-thread
        // value. The second argument names the queued work using the class and method names.
        _uiThreadDispatcher.ExecuteAsync(
            () => _isVisibleUIThread = _isVisible,
            nameof(BalanceLineVisibleOnCurrentScreenService) + "." + nameof(UpdateIsVisible));
    }

    /// <summary>
    /// Virtual so subclasses can release their own resources; removes the handler added in the
    /// constructor.
    /// </summary>
    public virtual void Dispose()
    {
        _topViewModelService.TypeOfNavigatableViewModelExceptOverlaysChanged -= RaiseIsVisibleOnCurrentBrokerConfigurationChanged;
    }
}
