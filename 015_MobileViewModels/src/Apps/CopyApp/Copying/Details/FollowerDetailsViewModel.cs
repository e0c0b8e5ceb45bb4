/*
 * Drives a follower's details page. InitializeAsync loads a follower context by id, then builds
 * the action menu and the tabs from it and raises the dependent state. Context events are
 * marshalled to the main thread and ignored after disposal. A replaced follower rebuilds the menu,
 * while an update only re-splits the visible items. The first visible item backs the default
 * action button, whose command forwards to that item's command, and the rest fill a collection
 * that the UI observes. Warning and menu-button visibility follow the follower's account
 * availability.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Collections;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Accounts.EmailConfirmation;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Context;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details.Tabs.Performance;
using Mobile.ViewModels.Apps.CopyApp.DealsHistory;
using Mobile.ViewModels.Apps.CopyApp.Positions;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Controls.ActionMenu;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.FluidOnBoardingRibbon;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.Details;

/// <summary>
/// The details of one follower: performance, positions and history tabs over a follower context
/// that is loaded during initialization. The first visible action menu item is offered as the
/// default action button; the remaining visible items make up the action menu. The page owns the
/// context, the tabs provider and the menu items provider, and disposes them.
/// </summary>
[Export(InstanceKind.Transient, typeof(FollowerDetailsViewModel), typeof(IFollowerDetailsViewModel))]
public class FollowerDetailsViewModel : TabbedPageViewModel<FollowerDetailsViewModelParameters, FollowerDetailsTabKind>, IFollowerDetailsViewModel
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("FollowerDetailsViewModel");

    /// <summary>
    /// Lets the base map each tab kind to the view model type it selects. The three types match the
    /// tabs that FollowerDetailsTabsProvider creates.
    /// </summary>
    private static readonly Dictionary<FollowerDetailsTabKind, Type> _tabKindToViewModelType = new()
    {
        [FollowerDetailsTabKind.Performance] = typeof(IFollowerPerformanceTabViewModel),
        [FollowerDetailsTabKind.Positions] = typeof(ICopyPositionsTabViewModel),
        [FollowerDetailsTabKind.History] = typeof(ICopyDealsHistoryTabViewModel),
    };

    /// <summary>
    /// Builds the menu items for one follower at a given location. It is called again each time the
    /// context's follower is replaced.
    /// </summary>
    private readonly Func<IFollower, ActionMenuLocation, IFollowerActionMenuItemsProvider> _actionMenuItemsProviderFactory;
    private readonly IConfirmationRequiredDialogService _confirmationRequiredDialogService;
    private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
    private readonly IFollowerContextFactory _followerContextFactory;
    private readonly IPrivateCancellationToken _lifetimeCancellationToken;
    private readonly Func<IFollowerContext, IFollowerDetailsTabsProvider> _tabsProviderFactory;
    /// <summary>
    /// Backing list changed only in UpdateActionMenuItems and DisposeActionMenu. The UI sees it
    /// through VisibleActionMenuItems, a UI-thread wrapper built from it.
    /// </summary>
    private readonly FastObservableCollection<IActionMenuItemViewModel> _visibleActionMenuItems;

    /// <summary>
    /// Null before the context loads and after DisposeActionMenu. ActionMenuItems falls back to an
    /// empty array in those states.
    /// </summary>
    private IFollowerActionMenuItemsProvider _actionMenuItemsProvider;
    /// <summary>
    /// Subscribed to its command's CanExecuteChanged only while it holds this role, and
    /// SetDefaultActionMenuItem keeps the two in step.
    /// </summary>
    private IActionMenuItemViewModel _defaultActionMenuItem;
    /// <summary>
    /// Checked after the awaited context load and inside every main-thread callback, so no work
    /// runs on a disposed page.
    /// </summary>
    private bool _disposed;
    private IFollowerContext _followerContext;
    private bool _isGrayedBackgroundVisible;
    private IFollowerDetailsTabsProvider _tabsProvider;

    public FollowerDetailsViewModel(
        IFollowerContextFactory followerContextFactory,
        Func<IFollowerContext, IFollowerDetailsTabsProvider> followerDetailsTabsProviderFactory,
        Func<IFollower, ActionMenuLocation, IFollowerActionMenuItemsProvider> followerActionMenuItemsProviderFactory,
        IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider,
        IConfirmationRequiredDialogService confirmationRequiredDialogService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Func<IFluidOnBoardingRibbonViewModel> fluidOnBoardingRibbonViewModelFactory,
        IScreenAnalyticService screenAnalyticService,
        ICurrentCultureService currentCultureService,
        IValidationAdapterFactory validationAdapterFactory)
        : base(
            mainThreadDispatcher,
            privateCancellationTokenFactory,
            fluidOnBoardingRibbonViewModelFactory,
            screenAnalyticService,
            currentCultureService,
            validationAdapterFactory)
    {
        _followerContextFactory = followerContextFactory;
        _tabsProviderFactory = followerDetailsTabsProviderFactory;
        _actionMenuItemsProviderFactory = followerActionMenuItemsProviderFactory;
        _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
        _confirmationRequiredDialogService = confirmationRequiredDialogService;
        // Cancelled in Dispose, so a confirmation dialog still open stops its work with the page.
        _lifetimeCancellationToken = privateCancellationTokenFactory.Create();

        _visibleActionMenuItems = new FastObservableCollection<IActionMenuItemViewModel>();
        VisibleActionMenuItems = _visibleActionMenuItems.AsUIThreadCollection();

        // Both delegates read _defaultActionMenuItem at call time, so the button always follows
        // whichever item currently holds the role.
        DefaultActionButtonCommand = mobileRelayCommandFactory.Create(ExecuteDefaultAction, CanExecuteDefaultAction);
        // The dialog can run only while the warning is shown, and it receives the lifetime token.
        ConfirmationRequiredForInteractWithStrategiesCommand = asyncMobileRelayCommandFactory.Create(
            () => _confirmationRequiredDialogService.ShowForInteractWithStrategies(_lifetimeCancellationToken.PublicToken),
            () => IsWarningVisible);
    }

    /// <summary>
    /// Null until the follower context is loaded.
    /// </summary>
    private IFollower Follower => _followerContext?.Follower;

    /// <summary>
    /// Null until the follower context has loaded.
    /// </summary>
    public override string Title => Follower?.GetStrategyProviderName();

    protected override Dictionary<FollowerDetailsTabKind, Type> TabKindToViewModelTypeDictionary => _tabKindToViewModelType;

    public string DefaultActionButtonTitle => _defaultActionMenuItem?.Caption ?? string.Empty;

    public IMobileCommand DefaultActionButtonCommand { get; }

    public bool DefaultActionButtonVisible => _defaultActionMenuItem != null;

    /// <summary>
    /// Holds all of the provider's items, including hidden ones. The visible split is derived from
    /// it in UpdateActionMenuItems.
    /// </summary>
    public IEnumerable<IActionMenuItemViewModel> ActionMenuItems =>
        _actionMenuItemsProvider?.MenuItems ?? Array.Empty<IActionMenuItemViewModel>();

    public IUIThreadCollection<IActionMenuItemViewModel> VisibleActionMenuItems { get; }

    /// <summary>
    /// Hidden while the follower's account is unavailable in a non-OAuth build, and when no menu
    /// item is left besides the default action.
    /// </summary>
    public bool IsActionMenuButtonVisible =>
        Follower != null
        && _followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(Follower)
        && _visibleActionMenuItems.Count > 0;

    /// <summary>
    /// Shown while the follower's account cannot be used to interact with strategies (it is not
    /// linked or not confirmed); the warning offers ConfirmationRequiredForInteractWithStrategiesCommand.
    /// </summary>
    public bool IsWarningVisible =>
        Follower != null && !_followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(Follower);

    public bool IsGrayedBackgroundVisible
    {
        get => _isGrayedBackgroundVisible;
        set => SetProperty(ref _isGrayedBackgroundVisible, value);
    }

    public IMobileCommand ConfirmationRequiredForInteractWithStrategiesCommand { get; }

    /// <summary>
    /// Re-raises the two strings built from follower and menu data, so bindings read them again in
    /// the new culture.
    /// </summary>
    public override void OnCurrentCultureChanged()
    {
        base.OnCurrentCultureChanged();
        RaisePropertyChanged(nameof(DefaultActionButtonTitle));
        RaisePropertyChanged(nameof(Title));
    }

    /// <summary>
    /// The base records the desired tab first; it is applied once the tabs are added after the
    /// follower context has loaded.
    /// </summary>
    protected override async Task InitializeAsync(FollowerDetailsViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        _logger.Info($"Initialize. {parameters}");
        await base.InitializeAsync(parameters, cancellationToken);

        // From here on the page owns the created context and must dispose it.
        var followerContext = await _followerContextFactory.CreateAsync(parameters.FollowerId, cancellationToken);

        // The await may finish after navigation was cancelled or the page was disposed. Dispose
        // has then already run without seeing this context, so it is disposed here instead.
        if (cancellationToken.IsCanceled || _disposed)
        {
            followerContext.Dispose();
            return;
        }

        _followerContext = followerContext;
        _followerContext.FollowerChanged += OnFollowerChanged;
        _followerContext.FollowerOrStrategyUpdated += OnFollowerOrStrategyUpdated;

        // Also picks the default action and fills the visible items, so the button and menu are
        // ready before the tabs appear.
        SetUpActionMenu(_followerContext.Follower);

        // Built once for the context. A later follower change rebuilds only the action menu, never
        // the tabs.
        _tabsProvider = _tabsProviderFactory(_followerContext);
        AddTabs(_tabsProvider.Tabs);

        // Follower is non-null from now on, so the title, warning and button states are re-read.
        RefreshFollowerState();
    }

    private void OnFollowerChanged()
    {
        RunOnMainThread(() =>
        {
            if (_followerContext == null)
                return;

            // The menu items hold the follower they were built for, so a new follower needs new items.
            SetUpActionMenu(_followerContext.Follower);
            RefreshFollowerState();
        }, nameof(OnFollowerChanged));
    }

    /// <summary>
    /// The follower object is unchanged, so the existing items are kept and only their visibility
    /// split and the follower-dependent state are recomputed.
    /// </summary>
    private void OnFollowerOrStrategyUpdated()
    {
        RunOnMainThread(() =>
        {
            UpdateActionMenuItems();
            RefreshFollowerState();
        }, nameof(OnFollowerOrStrategyUpdated));
    }

    /// <summary>
    /// _disposed is checked twice, before scheduling and again when the action runs, because a
    /// scheduled action can run after Dispose. The lifetime token, which Dispose cancels, is passed
    /// with it.
    /// </summary>
    private void RunOnMainThread(Action action, string actionName)
    {
        if (_disposed)
            return;

        MainThreadDispatcher.TryExecuteSyncOrSchedule(() =>
        {
            if (!_disposed)
                action();
        }, actionName, _lifetimeCancellationToken.PublicToken);
    }

    /// <summary>
    /// Notifies every binding that depends on Follower or its account availability. The two
    /// CanExecute refreshes cover the warning command and the default action command.
    /// </summary>
    private void RefreshFollowerState()
    {
        RaisePropertyChanged(nameof(Title));
        RaisePropertyChanged(nameof(IsWarningVisible));
        RaisePropertyChanged(nameof(IsActionMenuButtonVisible));
        ConfirmationRequiredForInteractWithStrategiesCommand.RaiseCanExecuteChanged();
        DefaultActionButtonCommand.RaiseCanExecuteChanged();
    }

    private void SetUpActionMenu(IFollower follower)
    {
        // Removes the old provider's subscriptions, clears the default item and the visible list,
        // and disposes the old provider before a new one replaces it.
        DisposeActionMenu();

        _actionMenuItemsProvider = _actionMenuItemsProviderFactory(follower, ActionMenuLocation.FollowerDetailsScreen);

        // Every subscription made here is undone in DisposeActionMenu.
        foreach (var item in _actionMenuItemsProvider.MenuItems)
            item.IsVisibleChanged += OnActionMenuItemIsVisibleChanged;

        // ActionMenuItems now returns the new provider's items.
        RaisePropertyChanged(nameof(ActionMenuItems));
        UpdateActionMenuItems();
    }

    private void OnActionMenuItemIsVisibleChanged()
    {
        // Item visibility events go through RunOnMainThread like the context's events, so the
        // collection changes only there and never after disposal.
        RunOnMainThread(UpdateActionMenuItems, nameof(OnActionMenuItemIsVisibleChanged));
    }

    /// <summary>
    /// The first visible item, in the provider's order, becomes the default action; the other
    /// visible items fill the action menu.
    /// </summary>
    private void UpdateActionMenuItems()
    {
        // Example: A visible, B hidden, C visible and D visible give A as the default action and C
        // and D in the menu. With a single visible item the menu is empty, so
        // IsActionMenuButtonVisible becomes false.
        var visibleItems = ActionMenuItems.Where(item => item.IsVisible).ToArray();

        SetDefaultActionMenuItem(visibleItems.FirstOrDefault());

        var menuItems = visibleItems.Skip(1).ToArray();
        // The collection is replaced only when the sequence differs, so updates that leave the
        // split unchanged raise no collection changes.
        if (!menuItems.SequenceEqual(_visibleActionMenuItems))
            _visibleActionMenuItems.ReplaceRange(menuItems);

        RaisePropertyChanged(nameof(IsActionMenuButtonVisible));
    }

    private void SetDefaultActionMenuItem(IActionMenuItemViewModel item)
    {
        // The reference check makes repeated calls with the same item do nothing and stops the
        // command subscription from being added twice.
        if (ReferenceEquals(_defaultActionMenuItem, item))
            return;

        // Unhooks the old item first so that its command no longer refreshes the button.
        if (_defaultActionMenuItem != null)
            _defaultActionMenuItem.Command.CanExecuteChanged -= OnDefaultActionCanExecuteChanged;

        _defaultActionMenuItem = item;

        if (_defaultActionMenuItem != null)
            _defaultActionMenuItem.Command.CanExecuteChanged += OnDefaultActionCanExecuteChanged;

        RaisePropertyChanged(nameof(DefaultActionButtonTitle));
        RaisePropertyChanged(nameof(DefaultActionButtonVisible));
        DefaultActionButtonCommand.RaiseCanExecuteChanged();
    }

    private void OnDefaultActionCanExecuteChanged(object sender, EventArgs e)
    {
        DefaultActionButtonCommand.RaiseCanExecuteChanged();
    }

    private bool CanExecuteDefaultAction()
    {
        // False when there is no default item, which keeps the button disabled then.
        return _defaultActionMenuItem?.Command.CanExecute() == true;
    }

    private void ExecuteDefaultAction()
    {
        var command = _defaultActionMenuItem?.Command;
        // CanExecute is asked again at execution, so an item whose state changed since the
        // button's last refresh does not run.
        if (command != null && command.CanExecute())
            command.Execute();
    }

    /// <summary>
    /// Runs both before a rebuild and from Dispose. SetDefaultActionMenuItem(null) runs even
    /// without a provider, and a second call finds nothing left to undo.
    /// </summary>
    private void DisposeActionMenu()
    {
        SetDefaultActionMenuItem(null);

        if (_actionMenuItemsProvider == null)
            return;

        foreach (var item in _actionMenuItemsProvider.MenuItems)
            item.IsVisibleChanged -= OnActionMenuItemIsVisibleChanged;

        // Cleared before the provider disposes its items, so the UI no longer lists them.
        _visibleActionMenuItems.Clear();
        _actionMenuItemsProvider.Dispose();
        _actionMenuItemsProvider = null;
    }

    /// <summary>
    /// Dispose can run before or during initialization, so everything created there is
    /// null-checked. Events are unhooked before their sources are disposed.
    /// </summary>
    public override void Dispose()
    {
        _logger.Info($"Dispose {nameof(FollowerDetailsViewModel)}. HashCode: {GetHashCode()}");
        // Set before anything else, so callbacks that are already scheduled and an InitializeAsync
        // still awaiting both see it.
        _disposed = true;
        _lifetimeCancellationToken.Cancel();

        if (_followerContext != null)
        {
            _followerContext.FollowerChanged -= OnFollowerChanged;
            _followerContext.FollowerOrStrategyUpdated -= OnFollowerOrStrategyUpdated;
        }

        // The menu and tabs are disposed before the context they were built from.
        DisposeActionMenu();
        _tabsProvider?.Dispose();
        _followerContext?.Dispose();

        DefaultActionButtonCommand.Dispose();
        ConfirmationRequiredForInteractWithStrategiesCommand.Dispose();
        // Disposes the UI-thread wrapper; its backing list was already cleared by
        // DisposeActionMenu.
        VisibleActionMenuItems.Dispose();
        // Disposed last among the page's own resources, after every user of its public token has
        // been cancelled and unhooked.
        _lifetimeCancellationToken.Dispose();

        base.Dispose();
    }
}
