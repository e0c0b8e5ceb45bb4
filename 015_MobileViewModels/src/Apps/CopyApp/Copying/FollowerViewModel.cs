/*
 * Presents one follower as a list row: equity text, all-time ROI, copying status, strategy
 * provider name and state, an action menu and a details command. The displayed values live in
 * calculated fields that are refreshed from events: follower updates, strategy provider updates,
 * equity invalidation, culture changes and changes in action menu item visibility. The constructor
 * subscribes to each of these events. Dispose removes the same handlers and then disposes the
 * equity source, the ROI view model, the menu provider and the command.
 */
using System.Collections.ObjectModel;
using Core.Binding.Core;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Collections;
using Core.Tools.NotifyPropertyChanged;
using Core.Tools.Threading.SafeFields;
using JetBrains.Annotations;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Equality;
using Mobile.Domain.Localization;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.CopyApp.Copying.ActionMenu;
using Mobile.ViewModels.Apps.CopyApp.Copying.Details;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Controls.ActionMenu;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.CopyApp.Copying;

public sealed class FollowerViewModel : ViewModel, IFollowerViewModel, ICurrentCultureChangedListener
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("FollowerViewModel");
    private readonly IFollowerActionMenuItemsProvider _actionMenuItemsProvider;
    private readonly ICalculatedField<string> _copyingStatusDescriptionField;
    private readonly ICalculatedField<CopyingStatus> _copyingStatusField;
    private readonly ICurrentCultureService _currentCultureService;
    private readonly ICalculatedField<string> _equityTextField;
    private readonly IFollowerAccountAvailabilityProvider _followerAccountAvailabilityProvider;
    private readonly IFollowerEquityValueSource _followerEquityValueSource;
    private readonly ICalculatedField<bool> _isActionMenuButtonVisibleField;
    private readonly ICalculatedField<bool> _isCollateralOverField;
    private readonly INavigationService _navigationService;
    private readonly IStrategyProvider _strategyProvider;
    private readonly ICalculatedField<bool> _strategyProviderHasStoppedOrDeletedField;
    private readonly ICalculatedField<string> _strategyProviderNameField;
    /// <summary>
    /// Guards Dispose: a second call is logged and ignored instead of unsubscribing twice.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Backing list for VisibleActionMenuItems. It starts empty and is rebuilt only in
    /// UpdateVisibleActionMenuItems.
    /// </summary>
    private readonly FastObservableCollection<IViewModel> _visibleActionMenuItems;

    public FollowerViewModel(
        [NotNull] IFollower follower,
        [NotNull] string depositCurrency,
        int depositCurrencyDigits,
        [NotNull] IFollowerEquityValueSourceFactory followerEquityValueSourceFactory,
        [NotNull] IFollowerAllTimeRoiValueSourceFactory followerAllTimeRoiValueSourceFactory,
        [NotNull] Func<IFollower, ActionMenuLocation, IFollowerActionMenuItemsProvider> followerActionMenuItemsProviderFactory,
        [NotNull] INavigationService navigationService,
        [NotNull] INavigationCommandFactory navigationCommandFactory,
        [NotNull] IMoneyFormatter moneyFormatter,
        [NotNull] ICurrentCultureService currentCultureService,
        [NotNull] IFollowerAccountAvailabilityProvider followerAccountAvailabilityProvider)
    {
        _followerAccountAvailabilityProvider = followerAccountAvailabilityProvider;
        _currentCultureService = currentCultureService;

        Follower = follower;
        _strategyProvider = follower.StrategyProvider;
        _followerEquityValueSource = followerEquityValueSourceFactory.Create(follower);
        // A null equity value is formatted as zero with the deposit currency and digit count, so
        // the text has a value while equity is still unknown.
        _equityTextField = CalculatedFields.CreateCalculatedField(this, "EquityText", () => moneyFormatter.FormatWithPrecisionAndPrefixAsSign(_followerEquityValueSource.Value ?? 0, depositCurrency, depositCurrencyDigits));
        _navigationService = navigationService;
        _strategyProviderHasStoppedOrDeletedField = CalculatedFields.CreateCalculatedField(this, "StrategyProviderHasStoppedOrDeleted", CalculateStrategyProviderHasStoppedOrDeleted);
        _strategyProviderNameField = CalculatedFields.CreateCalculatedField(this, "StrategyProviderName", () => follower.GetStrategyProviderName());
        _isCollateralOverField = CalculatedFields.CreateCalculatedField(this, "IsCollateralOver", () => follower.IsCollateralOver);
        _copyingStatusField = CalculatedFields.CreateCalculatedField(this, "CopyingStatus", () => follower.CalculateCopyingStatus());
        // Derived from the copying status field, so it must be refreshed after that field whenever
        // the status can change.
        _copyingStatusDescriptionField = CalculatedFields.CreateCalculatedField(this, "CopyingStatusDescription", () => _copyingStatusField.Value.GetDescription());
        // Menu items are created once, for the bottom section. ActionMenuItems keeps that same
        // sequence for the life of the view model.
        _actionMenuItemsProvider = followerActionMenuItemsProviderFactory(follower, ActionMenuLocation.BottomSection);
        ActionMenuItems = _actionMenuItemsProvider.MenuItems;
        _isActionMenuButtonVisibleField = CalculatedFields.CreateCalculatedField(this, nameof(IsActionMenuButtonVisible), CalculateIsActionMenuButtonVisible);
        _visibleActionMenuItems = new FastObservableCollection<IViewModel>();
        // Bindings see the UI-thread wrapper, while this class edits the underlying collection.
        VisibleActionMenuItems = _visibleActionMenuItems.AsUIThreadCollection();

        ((INotifyUpdated)follower).Updated += OnFollowerUpdated;
        ((INotifyUpdated)_strategyProvider).Updated += OnStrategyProviderUpdated;

        // Each subscription made here has a matching removal in Dispose. Without it, the event
        // sources would keep holding this view model through its handlers.
        _followerEquityValueSource.Invalidated += RefreshEquityTextField;
        _currentCultureService.CurrentCultureChangedEvent.AddListener(this);

        // Only items that implement IActionMenuItemViewModel report visibility changes. Other
        // entries never trigger a rebuild.
        foreach (var item in ActionMenuItems.OfType<IActionMenuItemViewModel>())
            item.IsVisibleChanged += ActionMenuItemIsVisibleChanged;

        // The ROI source is wrapped and owned here, and it is disposed together with this view
        // model.
        AllTimeRoiViewModel = new DisposableThreadSafeValueSourceViewModel<decimal?>(followerAllTimeRoiValueSourceFactory.Create(follower));
        ShowDetailsCommand = navigationCommandFactory.Create<FollowerDetailsViewModelParameters>(ShowDetails);
    }

    public IFollower Follower { get; }

    /// <summary>
    /// Only the status description is recomputed on a culture change.
    /// </summary>
    public void OnCurrentCultureChanged()
    {
        _copyingStatusDescriptionField.Refresh();
    }

    public IUIThreadCollection<IViewModel> VisibleActionMenuItems { get; }

    public CopyingStatus CopyingStatus => _copyingStatusField.Value;

    public bool IsCollateralOver => _isCollateralOverField.Value;

    public string CopyingStatusDescription => _copyingStatusDescriptionField.Value;

    public bool StrategyProviderHasStoppedOrDeleted => _strategyProviderHasStoppedOrDeletedField.Value;

    public string StrategyProviderName => _strategyProviderNameField.Value;

    public string EquityText => _equityTextField.Value;

    public IThreadSafeValueSourceViewModel<decimal?> AllTimeRoiViewModel { get; }

    public IEnumerable<IViewModel> ActionMenuItems { get; }

    public IMobileCommand ShowDetailsCommand { get; }

    public bool IsActionMenuButtonVisible => _isActionMenuButtonVisibleField.Value;

    /// <summary>
    /// Hidden when the follower's account fails the non-OAuth availability check. Otherwise shown
    /// when the visible list holds at least one action menu item. That list is filled only after
    /// some item raises IsVisibleChanged, so until then the result is false.
    /// </summary>
    private bool CalculateIsActionMenuButtonVisible()
    {
        if (!_followerAccountAvailabilityProvider.IsFollowerAvailableForNotOAuthBuild(Follower))
        {
            return false;
        }

        return _visibleActionMenuItems.OfType<IActionMenuItemViewModel>().Any();
    }

    /// <summary>
    /// The list is rebuilt first so that the visibility calculation that follows reads the new
    /// items.
    /// </summary>
    private void ActionMenuItemIsVisibleChanged()
    {
        UpdateVisibleActionMenuItems();
        _isActionMenuButtonVisibleField.Refresh();
    }

    /// <summary>
    /// Rebuilds the list from scratch: this view model goes first as the row itself, followed by
    /// each menu item that is currently visible. For example, with three items of which two are
    /// visible, the list holds three entries: the row and those two items.
    /// </summary>
    private void UpdateVisibleActionMenuItems()
    {
        ((Collection<IViewModel>)_visibleActionMenuItems).Clear();
        ((Collection<IViewModel>)_visibleActionMenuItems).Add(this);

        _visibleActionMenuItems.AddRange(ActionMenuItems.OfType<IActionMenuItemViewModel>().Where(i => i.IsVisible));
    }

    private void RefreshEquityTextField()
    {
        _equityTextField.Refresh();
    }

    private void ShowDetails()
    {
        _navigationService.Push(typeof(FollowerDetailsViewModel), FollowerDetailsViewModelParameters.Create(Follower.Id));
    }

    /// <summary>
    /// True when the provider has no details, or when its status is Stopped or Deleted. Any other
    /// status with details present gives false.
    /// </summary>
    private bool CalculateStrategyProviderHasStoppedOrDeleted()
    {
        return Follower.StrategyProvider.Details == null
               || Follower.StrategyProvider.Status == StrategyProviderStatus.Stopped
               || Follower.StrategyProvider.Status == StrategyProviderStatus.Deleted;
    }

    /// <summary>
    /// The description is refreshed after the status because it reads the status field's value.
    /// </summary>
    private void OnFollowerUpdated()
    {
        _isCollateralOverField.Refresh();
        _copyingStatusField.Refresh();
        _copyingStatusDescriptionField.Refresh();
    }

    /// <summary>
    /// Refreshes the fields read from the strategy provider plus the status description. The
    /// copying status and the collateral flag wait for a follower update.
    /// </summary>
    private void OnStrategyProviderUpdated()
    {
        _strategyProviderNameField.Refresh();
        _copyingStatusDescriptionField.Refresh();
        _strategyProviderHasStoppedOrDeletedField.Refresh();
    }

    public override void Dispose()
    {
        // A repeated call only logs a development error and returns.
        if (_disposed)
        {
            _logger.DevError("CTXM-9487 Double dispose is prohibited for " + GetType().Name);
            return;
        }

        _disposed = true;

        ((INotifyUpdated)Follower).Updated -= OnFollowerUpdated;
        ((INotifyUpdated)_strategyProvider).Updated -= OnStrategyProviderUpdated;

        _followerEquityValueSource.Invalidated -= RefreshEquityTextField;
        _currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);

        foreach (var item in ActionMenuItems.OfType<IActionMenuItemViewModel>())
            item.IsVisibleChanged -= ActionMenuItemIsVisibleChanged;

        // Owned objects are disposed only after every handler has been removed, so their disposal
        // cannot call back into this view model.
        _followerEquityValueSource.Dispose();
        AllTimeRoiViewModel.Dispose();
        _actionMenuItemsProvider.Dispose();
        ShowDetailsCommand.Dispose();

        base.Dispose();
    }
}
