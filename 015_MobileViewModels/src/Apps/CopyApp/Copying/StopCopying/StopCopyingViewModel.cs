/*
 * Receives a follower through its page parameter and fills the screen from it in InitializeAsync.
 * That step builds the title and ROI chart, tracks the formatted equity, and watches the follower
 * for changes to its stop loss. It then awaits the unrealized fees before the base initialization
 * completes. The three strings are calculated fields that are recomputed only on Refresh: the
 * equity string when its source invalidates, the fee strings after the fetch. The stop command
 * runs only once a follower is set. All requests use this instance's token, which Dispose cancels
 * first before undoing the subscriptions and disposing the owned objects.
 */
using System;
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying.Notifications;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Base.Tabs;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StopCopying;

/// <summary>
/// Stop-copying screen of a follower: its equity, the fees that stopping realizes and the stop
/// command. Transient: each opening of the screen gets its own instance, and the handlers
/// subscribed here are removed in Dispose.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStopCopyingViewModel), typeof(StopCopyingViewModel))]
public sealed class StopCopyingViewModel : PageViewModel<StopCopyingViewModelParameter>, IStopCopyingViewModel
{
    private readonly IAvailableFundsService _availableFundsService;
    /// <summary>
    /// One token per instance, cancelled in Dispose, so requests finishing after the screen has
    /// closed change nothing.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly ICopyingManagementService _copyingManagementService;
    private readonly ICalculatedField<string> _equityStringField;
    private readonly IFollowerFormattedEquityValueSourceFactory _followerFormattedEquityValueSourceFactory;
    private readonly ICalculatedField<string> _managementFeeStringField;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly INavigationService _navigationService;
    private readonly ICalculatedField<string> _performanceFeeStringField;
    private readonly IRoiChartViewModelFactory _roiChartViewModelFactory;
    private readonly IStopCopyingNotificationsFactory _stopCopyingNotificationsFactory;
    private readonly Func<IStrategyProvider, IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelFactory;

    /// <summary>
    /// These fields and the two below stay null until InitializeAsync receives a follower, so every
    /// later use checks for null.
    /// </summary>
    private IRoiChartViewModel _chartViewModel;
    private IFollower _follower;
    private IFollowerFormattedEquityValueSource _formattedEquityValueSource;
    /// <summary>
    /// Unrealized fees of the follower's copy account; null until fetched, and after a failed
    /// fetch.
    /// </summary>
    private AvailableFundsInfo _followerFundsInfo;
    private IStrategyProviderTitleViewModel _strategyProviderTitleViewModel;

    public StopCopyingViewModel(
        Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
        IRoiChartViewModelFactory roiChartViewModelFactory,
        IFollowerFormattedEquityValueSourceFactory followerFormattedEquityValueSourceFactory,
        IStopCopyingNotificationsFactory stopCopyingNotificationsFactory,
        ICopyingManagementService copyingManagementService,
        IAvailableFundsService availableFundsService,
        IMoneyFormatter moneyFormatter,
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandFactory asyncMobileRelayCommandFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Validation.IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _strategyProviderTitleViewModelFactory = strategyProviderTitleViewModelFactory;
        _roiChartViewModelFactory = roiChartViewModelFactory;
        _followerFormattedEquityValueSourceFactory = followerFormattedEquityValueSourceFactory;
        _stopCopyingNotificationsFactory = stopCopyingNotificationsFactory;
        _copyingManagementService = copyingManagementService;
        _availableFundsService = availableFundsService;
        _moneyFormatter = moneyFormatter;
        _navigationService = navigationService;

        // This token belongs to the instance, separate from the one InitializeAsync receives, so
        // it also covers the stop request started from the command.
        _cancellationToken = privateCancellationTokenFactory.Create();

        // Yields an empty string until InitializeAsync creates the equity source.
        _equityStringField = this.CreateCalculatedField(nameof(EquityString), () => _formattedEquityValueSource?.Value ?? string.Empty);
        // Both fee strings read the last fetched funds info, and FormatMoney turns a null fee into
        // an empty string.
        _performanceFeeStringField = this.CreateCalculatedField(nameof(PerformanceFeeString),
            () => FormatMoney(_followerFundsInfo?.UnrealizedPerformanceFee));
        _managementFeeStringField = this.CreateCalculatedField(nameof(ManagementFeeString),
            () => FormatMoney(_followerFundsInfo?.UnrealizedManagementFee));

        // The follower is only set after construction, so InitializeAsync raises CanExecuteChanged
        // for this condition to be read again.
        StopCopyingCommand = asyncMobileRelayCommandFactory.Create(StopCopyingAsync, () => _follower is not null);

        // Each tap creates a new notification and shows it with the lowest priority.
        OpenEquityTooltipCommand = mobileRelayCommandFactory.Create(
            () => _stopCopyingNotificationsFactory.CreateEquityTooltipNotification().ShowWithLowestPriority());
        OpenPerformanceFeeTooltipCommand = mobileRelayCommandFactory.Create(
            () => _stopCopyingNotificationsFactory.CreatePerformanceFeeTooltipNotification().ShowWithLowestPriority());
        OpenManagementFeeTooltipCommand = mobileRelayCommandFactory.Create(
            () => _stopCopyingNotificationsFactory.CreateManagementFeeTooltipNotification().ShowWithLowestPriority());
        OpenWarningAboutDeactivateEquityStopLossTooltipCommand = mobileRelayCommandFactory.Create(
            () => _stopCopyingNotificationsFactory.CreateDeactivateEquityStopLossTooltipNotification().ShowWithLowestPriority());
    }

    public override string AnalyticScreenId => AnalyticScreen.StopCopying;

    public override string Title => MobileStrings.Stop_Copying;

    public IRoiChartViewModel ChartViewModel
    {
        get => _chartViewModel;
        private set => SetProperty(ref _chartViewModel, value);
    }

    public IStrategyProviderTitleViewModel StrategyProviderTitleViewModel
    {
        get => _strategyProviderTitleViewModel;
        private set => SetProperty(ref _strategyProviderTitleViewModel, value);
    }

    public string EquityString => _equityStringField.Value;

    public string PerformanceFeeString => _performanceFeeStringField.Value;

    public string ManagementFeeString => _managementFeeStringField.Value;

    /// <summary>
    /// Stopping copying deactivates the follower's equity stop loss, so the warning shows while one
    /// is set.
    /// </summary>
    public bool IsWarningMessageDeactivateStopLossVisible => _follower?.EquityStopLossThreshold is not null;

    public IMobileCommand OpenEquityTooltipCommand { get; }

    public IMobileCommand OpenPerformanceFeeTooltipCommand { get; }

    public IMobileCommand OpenManagementFeeTooltipCommand { get; }

    public IAsyncMobileCommand StopCopyingCommand { get; }

    public IMobileCommand OpenWarningAboutDeactivateEquityStopLossTooltipCommand { get; }

    /// <summary>
    /// The parameters or their follower may be null; then only the base initialization runs, the
    /// strings stay empty and the stop command stays disabled.
    /// </summary>
    protected override async Task InitializeAsync(StopCopyingViewModelParameter parameters, IPublicCancellationToken cancellationToken)
    {
        _follower = parameters?.Follower;
        if (_follower is not null)
        {
            StrategyProviderTitleViewModel = _strategyProviderTitleViewModelFactory(_follower.StrategyProvider);
            // The chart shows the strategy provider's ROI over the whole available period.
            ChartViewModel = _roiChartViewModelFactory.CreateStrategyProviderRoiChartViewModel(_follower.StrategyProvider, StrategyRoiPeriod.All);

            _formattedEquityValueSource = _followerFormattedEquityValueSourceFactory.Create(_follower);
            // Subscribing before the first refresh means no invalidation between the two steps is
            // lost.
            _formattedEquityValueSource.Invalidated += RefreshEquityString;
            RefreshEquityString();

            // Follower updates only affect the stop loss warning; equity changes arrive through
            // the value source.
            _follower.Updated += OnFollowerUpdated;
            // The visibility is computed from the follower, which was just set, so bindings must
            // be told to read it again.
            RaisePropertyChanged(nameof(IsWarningMessageDeactivateStopLossVisible));
            StopCopyingCommand.RaiseCanExecuteChanged();

            // Awaited, so the fees are loaded before the screen counts as initialized.
            await RefreshFeesAsync();
        }

        await base.InitializeAsync(parameters, cancellationToken);
    }

    private void RefreshEquityString() => _equityStringField.Refresh();

    private void OnFollowerUpdated() => RaisePropertyChanged(nameof(IsWarningMessageDeactivateStopLossVisible));

    /// <summary>
    /// Asks for the available funds of the follower's own copy account, with its unrealized fees.
    /// </summary>
    private async Task RefreshFeesAsync()
    {
        // The local copy keeps the follower used by this request the same even if the field
        // changes during the await.
        var follower = _follower;
        if (follower is null)
            return;

        var fundsInfo = await _availableFundsService
            .GetAvailableFundsAsync(follower.TraderLogin, follower.PlantId, true, _cancellationToken.PublicToken)
            .HandleCancellationForNullable();
        // Checked after the await: once Dispose has run, the result is dropped and the disposed
        // fields are not refreshed.
        if (_cancellationToken.IsCanceled)
            return;

        // A null result is stored as well, which makes both fee strings empty again.
        _followerFundsInfo = fundsInfo;
        _performanceFeeStringField.Refresh();
        _managementFeeStringField.Refresh();
    }

    /// <summary>
    /// Empty until the value is known; the fees are in the deposit currency of the strategy.
    /// </summary>
    private string FormatMoney(decimal? value)
    {
        var details = _follower?.StrategyProvider.Details;
        // Empty both while the fee is unknown and while the strategy's details are not loaded; a
        // known fee of 0 is still formatted.
        if (value is null || details is null)
            return string.Empty;

        return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(value.Value, details.DepositCurrency, details.DepositCurrencyDigits);
    }

    /// <summary>
    /// The notification is shown for both results; only a stopped copying leads back to the
    /// copying tab.
    /// </summary>
    private async Task StopCopyingAsync()
    {
        // The local copy keeps the follower fixed across the await.
        var follower = _follower;
        if (follower is null)
            return;

        var stopped = await _copyingManagementService
            .StopCopyingAsync(follower, _cancellationToken.PublicToken)
            .HandleCancellationForValueTypeResult();
        // A null result or a cancelled token ends the command with no notification and no
        // navigation.
        if (_cancellationToken.IsCanceled || stopped is null)
            return;

        _stopCopyingNotificationsFactory.CreateResultNotification(stopped.Value, follower.GetStrategyProviderName()).Show();

        // On failure the user stays on this screen after the notification.
        if (stopped.Value)
        {
            // Replaces the back stack with the copy app opened on its Copying tab, so going back
            // does not return to this screen.
            _navigationService.SetBackStack(typeof(CopyAppViewModel),
                new TabbedViewModelInitParameters<CopyAppTabKind> { DesiredTabKind = CopyAppTabKind.Copying });
        }
    }

    public override void Dispose()
    {
        // Cancelled first, so requests still running drop their results instead of touching what
        // is disposed below.
        _cancellationToken.Cancel();

        // The follower and the equity source exist only if InitializeAsync received a follower.
        if (_follower is not null)
        {
            _follower.Updated -= OnFollowerUpdated;
        }

        if (_formattedEquityValueSource is not null)
        {
            _formattedEquityValueSource.Invalidated -= RefreshEquityString;
            _formattedEquityValueSource.Dispose();
        }

        StopCopyingCommand.Dispose();
        OpenEquityTooltipCommand.Dispose();
        OpenPerformanceFeeTooltipCommand.Dispose();
        OpenManagementFeeTooltipCommand.Dispose();
        OpenWarningAboutDeactivateEquityStopLossTooltipCommand.Dispose();
        // The title and chart are null when no follower was given; the chart is disposed only if
        // its instance implements IDisposable.
        StrategyProviderTitleViewModel?.Dispose();
        (ChartViewModel as IDisposable)?.Dispose();
        _equityStringField.Dispose();
        _performanceFeeStringField.Dispose();
        _managementFeeStringField.Dispose();

        base.Dispose();
    }
}
