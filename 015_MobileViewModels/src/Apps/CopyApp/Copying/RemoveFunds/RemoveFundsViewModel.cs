/*
 * Builds the remove-funds screen of one follower and moves an amount from the user's input to a
 * withdrawal request. The constructor creates the amount, the calculated text fields, the account
 * selector and the commands. InitializeAsync waits for the parent-account plants repository, then
 * opens the follower provider by id. It then wires the strategy context, the auto-close service
 * and the two provider-driven sources, builds the follower-bound view models and loads the fees.
 * Every entered amount goes both to the stop-loss warning source and to the remove command's
 * can-execute check. RemoveFunds sends the request, shows the result and, on success, resets the
 * back stack to the follower's details.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.Followers.FundsManagement.RemoveFunds;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;
using Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.Threading.Tasks;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.RemoveFunds;

/// <summary>
/// Remove-funds screen of a follower. Transient: each opening of the screen gets its own instance,
/// so the handlers subscribed here belong to that screen alone and are removed in Dispose.
/// The follower comes from a provider by id, so a replaced or updated follower rebuilds the
/// follower-bound view models, while the available-to-remove and equity stop-loss sources follow
/// the provider themselves.
/// </summary>
[Export(InstanceKind.Transient, typeof(IRemoveFundsViewModel), typeof(RemoveFundsViewModel))]
public sealed class RemoveFundsViewModel : PageViewModel<RemoveFundsViewModelParameter>, IRemoveFundsViewModel
{
    /// <summary>
    /// Backing store of Amount; each Set runs OnAmountChanged, which forwards the value and
    /// re-queries the remove command.
    /// </summary>
    private readonly IThreadSafeField<decimal> _amountField;
    private readonly IVariableValueSource<decimal> _amountValueSource;
    private readonly IAutoCloseFollowerScreenServiceFactory _autoCloseFollowerScreenServiceFactory;
    private readonly IAvailableFundsService _availableFundsService;
    /// <summary>
    /// Cached value from _availableToRemoveValueSource; RefreshAvailableToRemove refreshes it
    /// before the fields that read AvailableToRemove.
    /// </summary>
    private readonly ICalculatedField<decimal> _availableToRemoveField;
    private readonly ICalculatedField<string> _availableToRemoveStringField;
    private readonly IAvailableToRemoveValueSourceFactory _availableToRemoveValueSourceFactory;
    /// <summary>
    /// One token per instance, cancelled in Dispose, so requests finishing after the screen has
    /// closed change nothing.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly IEquityStopLossDeactivationRequiredValueSourceFactory _equityStopLossDeactivationRequiredValueSourceFactory;
    /// <summary>
    /// Built from _parentAccountsPlantsRepository and _strategyContext and handed to the account
    /// selector, so the selector's accounts follow the strategy provider placed in the context.
    /// </summary>
    private readonly IStartCopyingAccountFilter _filter;
    private readonly Func<IFollower, IFollowerCurrencyDigitsValueSource> _followerCurrencyDigitsValueSourceFactory;
    private readonly Func<IFollower, IFollowerCurrencyNameValueSource> _followerCurrencyNameValueSourceFactory;
    private readonly IFollowerFormattedEquityValueSourceFactory _followerFormattedEquityValueSourceFactory;
    private readonly IFollowerFundsManagementService _followerFundsManagementService;
    private readonly IFollowerItemProviderFactory _followerItemProviderFactory;
    private readonly ICalculatedField<bool> _isWarningMessageVisibleField;
    private readonly ICalculatedField<string> _managementFeeStringField;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly INavigationService _navigationService;
    private readonly IParentAccountsPlantsRepository _parentAccountsPlantsRepository;
    private readonly ICalculatedField<string> _performanceFeeStringField;
    private readonly IRemoveFundsAmountValidator _removeFundsAmountValidator;
    private readonly IRemoveFundsNotificationsFactory _removeFundsNotificationsFactory;
    /// <summary>
    /// Its Value is set to the follower's strategy provider in InitializeAsync and again on every
    /// follower update or replacement.
    /// </summary>
    private readonly IStrategyContext _strategyContext;
    private readonly Func<IStrategyProvider, IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelFactory;
    /// <summary>
    /// Replaced by CreateFollowerViewModels for each follower; its Set raises the change of
    /// StrategyProviderTitleViewModel.
    /// </summary>
    private readonly IThreadSafeField<IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelField;

    /// <summary>
    /// Taken from the parameters; null parameters leave it at default.
    /// </summary>
    private ActionMenuLocation _actionMenuLocation;
    /// <summary>
    /// Created in InitializeAsync, so it stays null if initialization returns early; Dispose uses a
    /// null-conditional call.
    /// </summary>
    private IAutoCloseFollowerScreenService _autoCloseFollowerScreenService;
    /// <summary>
    /// Null before InitializeAsync; the calculated fields treat that as an unknown amount.
    /// </summary>
    private IAvailableToRemoveValueSource _availableToRemoveValueSource;
    /// <summary>
    /// Exposed through CurrencyDigitsViewModel, which has no setter, so every replacement raises
    /// its property change by hand.
    /// </summary>
    private IThreadSafeValueSourceViewModel<int> _currencyDigitsViewModel;
    private IThreadSafeValueSourceViewModel<string> _currencyNameViewModel;
    /// <summary>
    /// Null until InitializeAsync passes the readiness wait; commands and handlers can run before
    /// that, so each read checks for null.
    /// </summary>
    private IRepositoryItemProvider<IFollower> _followerProvider;
    private IThreadSafeValueSourceViewModel<string> _formattedEquityViewModel;
    private IThreadSafeValueSourceViewModel<bool?> _isWarningMessageAboutDeactivatedOfStopLossVisible;
    /// <summary>
    /// Unrealized fees of the follower's copy account; null until fetched, and after a failed
    /// fetch.
    /// </summary>
    private AvailableFundsInfo _followerFundsInfo;

    /// <summary>
    /// Order matters: the fields and the validator exist before RemoveFundsCommand. Handlers that
    /// can run in between, OnAmountChanged and OnErrorsChanged, therefore call the command with a
    /// null-conditional.
    /// </summary>
    public RemoveFundsViewModel(
        Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        IAsyncMobileRelayCommandWithBusyFactory asyncMobileRelayCommandWithBusyFactory,
        IFollowerFormattedEquityValueSourceFactory followerFormattedEquityValueSourceFactory,
        Func<IFollower, IFollowerCurrencyNameValueSource> followerCurrencyNameValueSourceFactory,
        Func<IFollower, IFollowerCurrencyDigitsValueSource> followerCurrencyDigitsValueSourceFactory,
        IMainThreadDispatcher mainThreadDispatcher,
        IRemoveFundsAmountValidator removeFundsAmountValidator,
        IRemoveFundsNotificationsFactory removeFundsNotificationsFactory,
        INavigationService navigationService,
        IFollowerFundsManagementService followerFundsManagementService,
        IFollowerItemProviderFactory followerItemProviderFactory,
        IAutoCloseFollowerScreenServiceFactory autoCloseFollowerScreenServiceFactory,
        IMoneyFormatter moneyFormatter,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        IAvailableFundsService availableFundsService,
        IAvailableToRemoveValueSourceFactory availableToRemoveValueSourceFactory,
        IEquityStopLossDeactivationRequiredValueSourceFactory equityStopLossDeactivationRequiredValueSourceFactory,
        IVariableValueSourceFactory variableValueSourceFactory,
        IAccountSelectorViewModelFactory accountSelectorViewModelFactory,
        Func<IParentAccountsPlantsRepository> parentAccountsPlantsRepositoryFactory,
        IStrategyContextFactory strategyContextFactory,
        Func<IParentAccountsPlantsRepository, IStrategyContext, IStartCopyingAccountFilter> startCopyingAccountFilterFactory,
        Validation.IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _strategyProviderTitleViewModelFactory = strategyProviderTitleViewModelFactory;
        _followerFormattedEquityValueSourceFactory = followerFormattedEquityValueSourceFactory;
        _followerCurrencyNameValueSourceFactory = followerCurrencyNameValueSourceFactory;
        _followerCurrencyDigitsValueSourceFactory = followerCurrencyDigitsValueSourceFactory;
        _removeFundsAmountValidator = removeFundsAmountValidator;
        _removeFundsNotificationsFactory = removeFundsNotificationsFactory;
        _navigationService = navigationService;
        _followerFundsManagementService = followerFundsManagementService;
        _followerItemProviderFactory = followerItemProviderFactory;
        _autoCloseFollowerScreenServiceFactory = autoCloseFollowerScreenServiceFactory;
        _moneyFormatter = moneyFormatter;
        _availableFundsService = availableFundsService;
        _availableToRemoveValueSourceFactory = availableToRemoveValueSourceFactory;
        _equityStopLossDeactivationRequiredValueSourceFactory = equityStopLossDeactivationRequiredValueSourceFactory;

        // Separate from the token passed to InitializeAsync; it guards only the fee and removal
        // requests started by this instance.
        _cancellationToken = privateCancellationTokenFactory.Create();

        // The equity stop-loss source recalculates from this copy of Amount, so both are set
        // together in OnAmountChanged.
        _amountValueSource = variableValueSourceFactory.Create(0m);
        // Starts at 0, which keeps the remove command disabled until a positive amount is entered.
        _amountField = this.CreateMutable(0m, OnAmountChanged);
        _strategyProviderTitleViewModelField = this.CreateMutable<IStrategyProviderTitleViewModel>();

        // The repository, context, filter and selector are owned by this instance and disposed in
        // Dispose; the context has no value until InitializeAsync sets it.
        _parentAccountsPlantsRepository = parentAccountsPlantsRepositoryFactory();
        _strategyContext = strategyContextFactory.Create();
        _filter = startCopyingAccountFilterFactory(_parentAccountsPlantsRepository, _strategyContext);
        AccountSelectorViewModel = accountSelectorViewModelFactory.Create(_filter);

        // A not yet known amount counts as 0.
        _availableToRemoveField = this.CreateCalculatedField(nameof(AvailableToRemove),
            () => _availableToRemoveValueSource?.Value ?? 0m);
        // Reads AvailableToRemove and the currency, so it depends on both the amount field and the
        // currency view models.
        _availableToRemoveStringField = this.CreateCalculatedField(nameof(AvailableToRemoveString),
            CalculateAvailableToRemoveString);
        // Both fee strings stay empty while _followerFundsInfo is null, before the fetch or after
        // a failed one.
        _performanceFeeStringField = this.CreateCalculatedField(nameof(PerformanceFeeString),
            () => FormatMoney(_followerFundsInfo?.UnrealizedPerformanceFee));
        _managementFeeStringField = this.CreateCalculatedField(nameof(ManagementFeeString),
            () => FormatMoney(_followerFundsInfo?.UnrealizedManagementFee));
        _isWarningMessageVisibleField = this.CreateCalculatedField(nameof(IsWarningMessageVisible),
            CalculateIsWarningMessageVisible);

        // HasErrors then reflects this validator, and RemoveFundsCanExecute depends on it.
        SetValidator(_removeFundsAmountValidator);

        // Can-execute is only re-queried when RaiseCanExecuteChanged is called: on readiness
        // changes, amount changes and validation error changes.
        RemoveFundsCommand = asyncMobileRelayCommandWithBusyFactory.Create(RemoveFunds, RemoveFundsCanExecute);

        // Each tap creates a new notification and shows it with the lowest priority.
        OpenPerformanceFeeTooltipCommand = mobileRelayCommandFactory.Create(
            () => _removeFundsNotificationsFactory.CreatePerformanceFeeTooltipNotification().ShowWithLowestPriority());
        OpenManagementFeeTooltipCommand = mobileRelayCommandFactory.Create(
            () => _removeFundsNotificationsFactory.CreateManagementFeeTooltipNotification().ShowWithLowestPriority());
        OpenWarningAboutDeactivateEquityStopLossTooltipCommand = mobileRelayCommandFactory.Create(
            () => _removeFundsNotificationsFactory.CreateDeactivateEquityStopLossTooltipNotification().ShowWithLowestPriority());
        RemoveFundsInfoTooltipCommand = mobileRelayCommandFactory.Create(
            () => _removeFundsNotificationsFactory.CreateRemoveFundsTooltipNotification().ShowWithLowestPriority());

        // Service readiness is part of the can-execute rule. Removed again in Dispose.
        _followerFundsManagementService.IsReadyChanged += RaiseRemoveCommandCanExecuteChanged;
    }

    public override string AnalyticScreenId => AnalyticScreen.RemoveFunds;
    public override string Title => MobileStrings.RemoveFunds.ToTitleCase();

    /// <summary>
    /// Amount is bound to the input; the setter goes through _amountField so the change handler
    /// keeps the stop-loss source in step.
    /// </summary>
    public decimal Amount
    {
        get => _amountField.Get();
        set => _amountField.Set(value);
    }

    public decimal AvailableToRemove => _availableToRemoveField.Value;
    public string AvailableToRemoveString => _availableToRemoveStringField.Value;
    public string PerformanceFeeString => _performanceFeeStringField.Value;
    public string ManagementFeeString => _managementFeeStringField.Value;
    public bool IsWarningMessageVisible => _isWarningMessageVisibleField.Value;

    /// <summary>
    /// SetProperty raises the change when CreateFollowerViewModels or DisposeFollowerViewModels
    /// replace the view model.
    /// </summary>
    public IThreadSafeValueSourceViewModel<string> FormattedEquityViewModel
    {
        get => _formattedEquityViewModel;
        private set => SetProperty(ref _formattedEquityViewModel, value);
    }

    public IThreadSafeValueSourceViewModel<bool?> IsWarningMessageAboutDeactivatedOfStopLossVisible
    {
        get => _isWarningMessageAboutDeactivatedOfStopLossVisible;
        private set => SetProperty(ref _isWarningMessageAboutDeactivatedOfStopLossVisible, value);
    }

    public IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel
    {
        get => _currencyNameViewModel;
        private set => SetProperty(ref _currencyNameViewModel, value);
    }

    /// <summary>
    /// PropertyChanged is raised by hand when this view model is created and when it is disposed.
    /// </summary>
    public IValueSourceViewModel<int> CurrencyDigitsViewModel => _currencyDigitsViewModel;

    public IStrategyProviderTitleViewModel StrategyProviderTitleViewModel
    {
        get => _strategyProviderTitleViewModelField.Get();
        private set => _strategyProviderTitleViewModelField.Set(value);
    }

    public IMobileCommand OpenPerformanceFeeTooltipCommand { get; }
    public IMobileCommand OpenManagementFeeTooltipCommand { get; }
    public IMobileCommand OpenWarningAboutDeactivateEquityStopLossTooltipCommand { get; }
    public IMobileCommand RemoveFundsInfoTooltipCommand { get; }
    public IAsyncMobileRelayCommandWithBusy RemoveFundsCommand { get; }
    public IAccountSelectorViewModel AccountSelectorViewModel { get; }

    /// <summary>
    /// Order: wait for the repository, open the provider, hook events, build the sources, build the
    /// follower view models, refresh the amount, load the fees, then finish the base
    /// initialization.
    /// </summary>
    protected override async Task InitializeAsync(RemoveFundsViewModelParameter parameters,
        IPublicCancellationToken cancellationToken)
    {
        // Null parameters give the default menu location here and follower id 0 below.
        _actionMenuLocation = parameters?.ActionMenuLocation ?? default;

        // The filter reads this repository, so the account selector's accounts depend on it being
        // ready.
        await _parentAccountsPlantsRepository.ReadyAsync(cancellationToken);
        // Returning here leaves _followerProvider null, so the remove command stays disabled and
        // the base initialization is skipped.
        if (cancellationToken.IsCanceled)
            return;

        _followerProvider = _followerItemProviderFactory.Create(parameters?.FollowerId ?? 0);
        // Set before subscribing to the provider, so the filter already has the strategy provider
        // when the first update arrives.
        _strategyContext.Value = _followerProvider.Item?.StrategyProvider;
        _followerProvider.ItemUpdatedOrReplaced += OnFollowerProviderItemUpdatedOrReplaced;
        // Provider readiness is part of RemoveFundsCanExecute, so its changes re-query the
        // command.
        _followerProvider.IsReadyChanged += RaiseRemoveCommandCanExecuteChanged;

        // Closes the screen when the follower or its strategy provider disappears.
        _autoCloseFollowerScreenService = _autoCloseFollowerScreenServiceFactory.Create(
            AutoCloseFollowerScreenSettings.CloseIfFollowerAndStrategyProviderDetailsIsMissing, this, _followerProvider);

        // Both sources follow the provider themselves, so they are built once per screen.
        _availableToRemoveValueSource = _availableToRemoveValueSourceFactory.Create(_followerProvider);
        // Each invalidation refreshes the amount, its string and the negative-amount warning
        // together.
        _availableToRemoveValueSource.Invalidated += OnAvailableToRemoveInvalidated;
        // Receives _amountValueSource, not Amount, and recalculates whenever OnAmountChanged
        // pushes a new value.
        IsWarningMessageAboutDeactivatedOfStopLossVisible = _equityStopLossDeactivationRequiredValueSourceFactory
            .Create(_followerProvider, _amountValueSource)
            .ToThreadSafeViewModel();

        // The currency view models must exist first, because RefreshAvailableToRemove formats the
        // amount with them.
        CreateFollowerViewModels();
        RefreshAvailableToRemove();

        // Awaited, so the fees are loaded before the screen counts as initialized.
        await RefreshFeesAsync();

        await base.InitializeAsync(parameters, cancellationToken);
    }

    /// <summary>
    /// Runs on every Set of Amount, including the reset to 0 after a successful removal.
    /// </summary>
    private void OnAmountChanged(decimal amount)
    {
        _amountValueSource.SetValue(amount);
        RemoveFundsCommand?.RaiseCanExecuteChanged();
    }

    private void OnAvailableToRemoveInvalidated() => RefreshAvailableToRemove();

    /// <summary>
    /// The amount first, because the string and the warning read AvailableToRemove.
    /// </summary>
    private void RefreshAvailableToRemove()
    {
        _availableToRemoveField.Refresh();
        _availableToRemoveStringField.Refresh();
        _isWarningMessageVisibleField.Refresh();
    }

    /// <summary>
    /// Lists the three money strings that depend on the currency name and digits; the warning flag
    /// does not, so it is left out.
    /// </summary>
    private void RefreshFormattedStrings()
    {
        _availableToRemoveStringField.Refresh();
        _performanceFeeStringField.Refresh();
        _managementFeeStringField.Refresh();
    }

    /// <summary>
    /// Asks for the available funds of the follower's own copy account, with its unrealized fees.
    /// A failed request clears the fees rather than keeping those of a previous follower.
    /// </summary>
    private async Task RefreshFeesAsync()
    {
        // Taken once, so the request and the stored fees belong to the same follower even if the
        // provider changes meanwhile.
        var follower = _followerProvider?.Item;
        if (follower is null)
        {
            _followerFundsInfo = null;
        }
        else
        {
            var fundsInfo = await _availableFundsService
                .GetAvailableFundsAsync(follower.TraderLogin, follower.PlantId, true, _cancellationToken.PublicToken)
                .HandleCancellationForNullable();
            // After Dispose the token is cancelled and the fields are disposed, so a late result
            // is dropped here.
            if (_cancellationToken.IsCanceled)
                return;

            _followerFundsInfo = fundsInfo;
        }

        _performanceFeeStringField.Refresh();
        _managementFeeStringField.Refresh();
    }

    /// <summary>
    /// Needs a follower; without one, nothing is created.
    /// </summary>
    private void CreateFollowerViewModels()
    {
        var follower = _followerProvider?.Item;
        if (follower is null)
            return;

        // The equity source is built per follower and rebuilt on each follower update.
        FormattedEquityViewModel = _followerFormattedEquityValueSourceFactory.Create(follower).ToThreadSafeViewModel();

        // Preselects in the selector the parent account the follower copies into; without
        // parameters the selection is left as it is.
        if (follower.ParentAccountParameters is not null)
            AccountSelectorViewModel.SetSelectedAccountByAccountParameters(follower.ParentAccountParameters.Value);

        StrategyProviderTitleViewModel = _strategyProviderTitleViewModelFactory(follower.StrategyProvider);

        CurrencyNameViewModel = _followerCurrencyNameValueSourceFactory(follower).ToThreadSafeViewModel();
        // Unsubscribed in DisposeFollowerViewModels before disposal, so an old currency source
        // cannot refresh the strings of a new follower.
        CurrencyNameViewModel.ValueSourceInvalidated += RefreshFormattedStrings;

        _currencyDigitsViewModel = _followerCurrencyDigitsValueSourceFactory(follower).ToThreadSafeViewModel();
        _currencyDigitsViewModel.ValueSourceInvalidated += OnCurrencyDigitsInvalidated;
        RaisePropertyChanged(nameof(CurrencyDigitsViewModel));

        RefreshFormattedStrings();
        // The amount rules depend on the currency digits.
        RaisePropertyChanged(nameof(Amount));
    }

    /// <summary>
    /// Called before rebuilding on a follower update and from Dispose; each step checks for null,
    /// so a second call does nothing.
    /// </summary>
    private void DisposeFollowerViewModels()
    {
        FormattedEquityViewModel?.Dispose();
        FormattedEquityViewModel = null;

        if (CurrencyNameViewModel is not null)
        {
            CurrencyNameViewModel.ValueSourceInvalidated -= RefreshFormattedStrings;
            CurrencyNameViewModel.Dispose();
            CurrencyNameViewModel = null;
        }

        if (_currencyDigitsViewModel is not null)
        {
            _currencyDigitsViewModel.ValueSourceInvalidated -= OnCurrencyDigitsInvalidated;
            _currencyDigitsViewModel.Dispose();
            _currencyDigitsViewModel = null;
            RaisePropertyChanged(nameof(CurrencyDigitsViewModel));
        }
    }

    /// <summary>
    /// New digits change both the formatted money and the amount rules, so both are refreshed.
    /// </summary>
    private void OnCurrencyDigitsInvalidated()
    {
        RefreshFormattedStrings();
        RaisePropertyChanged(nameof(Amount));
    }

    /// <summary>
    /// An update and a replacement are handled alike: everything bound to the follower is rebuilt
    /// from the current provider item.
    /// </summary>
    private void OnFollowerProviderItemUpdatedOrReplaced()
    {
        DisposeFollowerViewModels();
        // Keeps the filter, and so the account selector, on the current follower's strategy
        // provider.
        _strategyContext.Value = _followerProvider?.Item?.StrategyProvider;
        CreateFollowerViewModels();
        RaiseRemoveCommandCanExecuteChanged();
        // Not awaited: the fees arrive later and refresh their own fields.
        RefreshFeesAsync();
    }

    private string CalculateAvailableToRemoveString()
    {
        // Empty until the amount is known.
        if (_availableToRemoveValueSource?.Value is null)
            return string.Empty;

        return FormatMoney(AvailableToRemove);
    }

    /// <summary>
    /// Empty until the value, the currency and the digits are all known.
    /// </summary>
    private string FormatMoney(decimal? value)
    {
        // All three parts are needed; a missing currency name or digits view model gives an empty
        // string instead of a partial amount.
        var currencyName = CurrencyNameViewModel?.Value;
        if (value is null || string.IsNullOrEmpty(currencyName) || _currencyDigitsViewModel is null)
            return string.Empty;

        return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(value.Value, currencyName, _currencyDigitsViewModel.Value);
    }

    /// <summary>
    /// A negative available-to-remove means that the minimum investment held back for an actively
    /// following follower exceeds its funds, so nothing can be removed.
    /// </summary>
    private bool CalculateIsWarningMessageVisible()
    {
        // No follower or an unknown amount hides the warning.
        if (_followerProvider?.Item is null || _availableToRemoveValueSource?.Value is null)
            return false;

        // For example, a value of -5 shows the warning, while 0 and any positive value hide it.
        return _availableToRemoveValueSource.Value.Value < decimal.Zero;
    }

    private bool RemoveFundsCanExecute()
    {
        // Read once into a local, so the null check and the later reads use the same provider.
        var followerProvider = _followerProvider;
        // Amount must be strictly positive, so the initial 0, and the 0 set after a successful
        // removal, keep the command disabled.
        return followerProvider is not null && followerProvider.Item is not null && followerProvider.IsReady &&
               _followerFundsManagementService.IsReady && Amount > 0 && !HasErrors;
    }

    private async Task RemoveFunds()
    {
        // Disposed when the method returns on any path, so the scope spans the request, the
        // notification and the reset of Amount.
        using var validationSuppressionScope = _removeFundsAmountValidator.CreateValidationSuppressionScope();

        // Without a follower nothing is sent, and the suppression scope is still disposed on
        // return.
        var follower = _followerProvider?.Item;
        if (follower is null)
            return;

        // Captured before the await, so the notification reports the amount actually sent even if
        // the input changes during the request.
        var amount = Amount;
        var withdrawResult = await _followerFundsManagementService
            .RemoveFundsAsync(follower, amount, _cancellationToken.PublicToken)
            .HandleCancellationForValueTypeResult();
        // Dispose cancels this token, so a screen closed mid-request shows no notification and does
        // not navigate.
        if (_cancellationToken.IsCanceled || withdrawResult is null)
            return;

        // The notification is shown for every result, failures included.
        ShowResultNotification(withdrawResult.Value, follower, amount);
        // Only a Removed result navigates and resets the amount; any other result leaves the
        // entered amount in place after its notification.
        if (withdrawResult.Value != WithdrawInvestmentResult.Removed)
            return;

        // Rebuilds the back stack so that going back leads to this follower's details.
        _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(follower.Id));

        // 0 disables the command again.
        Amount = 0;
    }

    /// <summary>
    /// A missing currency view model gives an empty currency name in the notification.
    /// </summary>
    private void ShowResultNotification(WithdrawInvestmentResult withdrawResult, IFollower follower, decimal amount)
    {
        var strategyProviderName = follower.GetStrategyProviderName();
        var currencyName = CurrencyNameViewModel?.Value ?? string.Empty;

        _removeFundsNotificationsFactory
            .CreateResultNotification(withdrawResult, strategyProviderName, follower.TraderLogin, currencyName, amount)
            .Show();
    }

    /// <summary>
    /// Called without a null check: the handlers that use it are subscribed only after
    /// RemoveFundsCommand is created.
    /// </summary>
    private void RaiseRemoveCommandCanExecuteChanged() => RemoveFundsCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// Validation errors take part in can-execute through HasErrors, so each change re-queries the
    /// command.
    /// </summary>
    protected override void OnErrorsChanged()
    {
        base.OnErrorsChanged();
        RemoveFundsCommand?.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // Handlers are removed first, so no event can re-query the command or rebuild view models
        // while the rest is disposed.
        _followerFundsManagementService.IsReadyChanged -= RaiseRemoveCommandCanExecuteChanged;

        if (_followerProvider is not null)
        {
            _followerProvider.ItemUpdatedOrReplaced -= OnFollowerProviderItemUpdatedOrReplaced;
            _followerProvider.IsReadyChanged -= RaiseRemoveCommandCanExecuteChanged;
        }

        // Cancelled before the disposals, so a fee or removal request still awaiting sees
        // IsCanceled and touches none of the disposed fields.
        _cancellationToken.Cancel();

        RemoveFundsCommand.Dispose();
        DisposeFollowerViewModels();

        if (_availableToRemoveValueSource is not null)
        {
            _availableToRemoveValueSource.Invalidated -= OnAvailableToRemoveInvalidated;
            _availableToRemoveValueSource.Dispose();
        }

        // Disposes the equity stop-loss source as well, since that source is per dependency.
        IsWarningMessageAboutDeactivatedOfStopLossVisible?.Dispose();

        _autoCloseFollowerScreenService?.Dispose();
        // Disposed after the auto-close service and the sources created from it.
        _followerProvider?.Dispose();
        AccountSelectorViewModel.Dispose();
        _strategyProviderTitleViewModelField.Dispose();
        _amountField.Dispose();
        _availableToRemoveField.Dispose();
        _availableToRemoveStringField.Dispose();
        _performanceFeeStringField.Dispose();
        _managementFeeStringField.Dispose();
        _isWarningMessageVisibleField.Dispose();
        // The repository and context are disposed before the filter built from them, and after the
        // account selector that uses the filter.
        _parentAccountsPlantsRepository.Dispose();
        _strategyContext.Dispose();
        _filter.Dispose();

        base.Dispose();
    }
}
