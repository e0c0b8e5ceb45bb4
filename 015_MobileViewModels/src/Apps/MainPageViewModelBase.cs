/*
 * Base view model for the main page that builds the page's child view models once the application
 * signals it is initialized, and resolves the algo app's base URL. The children are created in a
 * fire-and-forget async method, so their properties stay null until the signal arrives, and
 * Dispose null-checks each one. The URL is resolved in two one-shot steps. First it waits for the
 * enability provider to be ready and enabled, then for a non-empty current URL, and it
 * unsubscribes from each event once that event has served its purpose.
 */
using System;
using Mobile.Domain.Algo;
using Mobile.Domain.Application;
using Mobile.ViewModels.Apps.Algo;
using Mobile.ViewModels.Apps.BottomMenu;
using Mobile.ViewModels.Apps.Menu;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Controls.BalanceLine;
using Mobile.ViewModels.Controls.Progress;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Notifications;
using Core.Tools.Threading.SafeFields;

namespace Mobile.ViewModels.Apps;

public abstract class MainPageViewModelBase : ViewModel, IMainPageViewModel
{
    /// <summary>
    /// Starts as an empty string and stays empty while the algo app is not ready, is disabled, or
    /// has no URL yet.
    /// </summary>
    private readonly IThreadSafeField<string> _algoAppBaseUrl;
    private readonly Func<IBalanceLineViewModel> _balanceLineViewModelFactory;
    private readonly IAlgoAppEnabilityProvider _algoAppEnabilityProvider;
    private readonly Func<IFluidOnBoardingRibbonViewModel> _fluidOnBoardingRibbonViewModelFactory;
    private readonly Func<IFullScreenProgressViewModel> _fullScreenProgressViewModelFactory;
    private readonly Func<IMenuViewModel> _menuViewModelFactory;
    private readonly Func<INotificationPanelViewModel> _notificationPaneViewModelFactory;
    private readonly Func<IBottomMenuViewModel> _tabsViewModelFactory;
    private readonly Func<IGlobalActionButtonWrapperViewModel> _floatingButtonViewModelFactory;
    private readonly IAlgoAppUrlViewModel _algoAppUrlViewModel;
    protected readonly IMainApplicationInitializedSignalService MainApplicationInitializedSignalService;

    protected MainPageViewModelBase(
        IMainApplicationInitializedSignalService mainApplicationInitializedSignalService,
        Func<IMenuViewModel> menuViewModelFactory,
        Func<INotificationPanelViewModel> notificationPaneViewModelFactory,
        Func<IBalanceLineViewModel> balanceLineViewModelFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        Func<IFullScreenProgressViewModel> fullScreenProgressViewModelFactory,
        Func<IBottomMenuViewModel> tabsViewModelFactory,
        Func<IGlobalActionButtonWrapperViewModel> floatingButtonViewModelFactory,
        Func<IAlgoAppUrlViewModel> algoAppUrlViewModelFactory,
        IAlgoAppEnabilityProvider algoAppEnabilityProvider)
    {
        _tabsViewModelFactory = tabsViewModelFactory;
        MainApplicationInitializedSignalService = mainApplicationInitializedSignalService;
        _menuViewModelFactory = menuViewModelFactory;
        _notificationPaneViewModelFactory = notificationPaneViewModelFactory;
        _balanceLineViewModelFactory = balanceLineViewModelFactory;
        _fluidOnBoardingRibbonViewModelFactory = fluidOnBoardingRibbonViewModelFactory;
        _fullScreenProgressViewModelFactory = fullScreenProgressViewModelFactory;
        _floatingButtonViewModelFactory = floatingButtonViewModelFactory;
        _algoAppEnabilityProvider = algoAppEnabilityProvider;
        // Not awaited, so the constructor carries on while this waits for the initialized signal,
        // and the child view model properties can still be null afterwards.
        InitializeAsync();
        _algoAppUrlViewModel = algoAppUrlViewModelFactory();
        _algoAppBaseUrl = ThreadSafeFields.CreateMutable<string>(this, string.Empty);
        // Subscribing before the immediate check covers both cases: a provider that is already
        // ready is handled by the call below, and one that becomes ready later is handled by the
        // event.
        _algoAppEnabilityProvider.IsReadyChanged += CheckAlgoEnabilityAndUpdateBaseUrlIfNeeded;
        CheckAlgoEnabilityAndUpdateBaseUrlIfNeeded();
    }

    public IMenuViewModel MenuViewModel { get; private set; }
    public IFluidOnBoardingRibbonViewModel FluidOnBoardingRibbonViewModel { get; private set; }
    public INotificationPanelViewModel NotificationPanelViewModel { get; private set; }
    public IBalanceLineViewModel BalanceLineViewModel { get; private set; }
    public IFullScreenProgressViewModel FullScreenProgressViewModel { get; private set; }
    public IBottomMenuViewModel BottomMenuViewModel { get; private set; }

    public IGlobalActionButtonWrapperViewModel GlobalActionButtonWrapperViewModel { get; private set; }
    public string AlgoAppBaseUrl
    {
        get => _algoAppBaseUrl.Get();
        private set => _algoAppBaseUrl.Set(value);
    }

    private async void InitializeAsync()
    {
        await MainApplicationInitializedSignalService.Initialized;

        MenuViewModel = _menuViewModelFactory();
        MenuViewModel.Initialize();
        FluidOnBoardingRibbonViewModel = _fluidOnBoardingRibbonViewModelFactory();
        NotificationPanelViewModel = _notificationPaneViewModelFactory();
        BalanceLineViewModel = _balanceLineViewModelFactory();
        FullScreenProgressViewModel = _fullScreenProgressViewModelFactory();
        BottomMenuViewModel = _tabsViewModelFactory();
        GlobalActionButtonWrapperViewModel = _floatingButtonViewModelFactory();

        // The properties above have private auto-setters that raise no notification, so bindings
        // that read them as null earlier are refreshed here in one pass.
        RaiseAllPropertiesChanged();
    }

    public override void Dispose()
    {
        _algoAppUrlViewModel.CurrentUrlChanged -= UpdateAlgoBaseUrl;
        _algoAppEnabilityProvider.IsReadyChanged -= CheckAlgoEnabilityAndUpdateBaseUrlIfNeeded;
        MenuViewModel?.Dispose();
        FluidOnBoardingRibbonViewModel?.Dispose();
        NotificationPanelViewModel?.Dispose();
        BalanceLineViewModel?.Dispose();
        FullScreenProgressViewModel?.Dispose();
        BottomMenuViewModel?.Dispose();
        GlobalActionButtonWrapperViewModel?.Dispose();
        _algoAppBaseUrl.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Null or empty URLs are ignored and the subscription is kept, so the first non-empty URL
    /// wins. After that the handler removes itself, and later URL changes no longer alter
    /// AlgoAppBaseUrl.
    /// </summary>
    private void UpdateAlgoBaseUrl(string baseUrl)
    {
        if (string.IsNullOrEmpty(baseUrl))
            return;

        AlgoAppBaseUrl = baseUrl;
        _algoAppUrlViewModel.CurrentUrlChanged -= UpdateAlgoBaseUrl;
    }

    /// <summary>
    /// While the provider is not ready or the algo app is disabled, this returns early and keeps
    /// the IsReadyChanged subscription, so a later readiness change runs the check again. Once both
    /// conditions hold, it either takes the current URL or waits for CurrentUrlChanged, then
    /// detaches from IsReadyChanged so this path runs only once.
    /// </summary>
    private void CheckAlgoEnabilityAndUpdateBaseUrlIfNeeded()
    {
        if (!_algoAppEnabilityProvider.IsReady)
            return;

        if (!_algoAppEnabilityProvider.IsEnabled)
            return;

        if (!string.IsNullOrEmpty(_algoAppUrlViewModel.CurrentUrl))
            UpdateAlgoBaseUrl(_algoAppUrlViewModel.CurrentUrl);
        else
            _algoAppUrlViewModel.CurrentUrlChanged += UpdateAlgoBaseUrl;

        _algoAppEnabilityProvider.IsReadyChanged -= CheckAlgoEnabilityAndUpdateBaseUrlIfNeeded;
    }
}
