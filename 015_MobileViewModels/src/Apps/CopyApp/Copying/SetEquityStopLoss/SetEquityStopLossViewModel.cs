/*
 * Runs the screen in two phases. The constructor builds only the level field, the min and max
 * calculated fields and the Apply command. InitializeAsync, given the follower id, builds the
 * follower provider, the auto-close service, the limit sources, the validator and the currency
 * view models. Until that runs, the limit fields read null and Apply cannot execute. Every event
 * that can change Apply's can-execute inputs re-raises it: provider readiness, item replacement,
 * limit invalidation, level change and error change. Dispose tears down all of it, with a guard
 * for each piece InitializeAsync may not have built.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.FundsManagement.EquityStopLoss;
using Mobile.Domain.Extensions;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;
using Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss.Notifications;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands.Async;
using Mobile.ViewModels.Commands.Async.Factories;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.SetEquityStopLoss;

/// <summary>
/// Equity stop-loss screen of a follower. Transient: each opening of the screen gets its own
/// instance. The follower comes from a provider by id; the level starts at the follower's current
/// threshold (0 when none is set), and the allowed range follows the provider.
/// </summary>
[Export(InstanceKind.Transient, typeof(ISetEquityStopLossViewModel), typeof(SetEquityStopLossViewModel))]
public sealed class SetEquityStopLossViewModel : PageViewModel<SetEquityStopLossViewModelParameter>, ISetEquityStopLossViewModel
{
    private readonly IAutoCloseFollowerScreenServiceFactory _autoCloseFollowerScreenServiceFactory;
    /// <summary>
    /// One token per instance, cancelled in Dispose, so a request finishing after the screen has
    /// closed changes nothing.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    /// <summary>
    /// A thread-safe level starting at 0; its change callback re-queries Apply.
    /// </summary>
    private readonly IThreadSafeField<decimal> _equityLevelField;
    private readonly IEquityStopLossNotificationsFactory _equityStopLossNotificationsFactory;
    private readonly IEquityStopLossValueSourceFactory _equityStopLossValueSourceFactory;
    private readonly Func<IFollower, IFollowerCurrencyDigitsValueSource> _followerCurrencyDigitsValueSourceFactory;
    private readonly Func<IFollower, IFollowerCurrencyNameValueSource> _followerCurrencyNameValueSourceFactory;
    private readonly IFollowerItemProviderFactory _followerItemProviderFactory;
    /// <summary>
    /// Both fields are refreshed only through OnLimitsInvalidated, which either limit source
    /// triggers.
    /// </summary>
    private readonly ICalculatedField<decimal?> _maxEquityStopLossField;
    private readonly ICalculatedField<decimal?> _minEquityStopLossField;
    private readonly INavigationService _navigationService;
    private readonly ISetEquityStopLossService _setEquityStopLossService;
    private readonly Func<IRepositoryItemProvider<IFollower>, ISetEquityStopLossViewModelValidator> _validatorFactory;

    /// <summary>
    /// These stay null until InitializeAsync runs, which is why the handlers and Dispose check them
    /// first.
    /// </summary>
    private IAutoCloseFollowerScreenService _autoCloseFollowerScreenService;
    private IThreadSafeValueSourceViewModel<int> _currencyDigitsViewModel;
    private IThreadSafeValueSourceViewModel<string> _currencyNameViewModel;
    private IRepositoryItemProvider<IFollower> _followerProvider;
    private IMaxEquityStopLossValueSource _maxEquityStopLossValueSource;
    private IMinEquityStopLossValueSource _minEquityStopLossValueSource;
    private ISetEquityStopLossViewModelValidator _validator;

    public SetEquityStopLossViewModel(
        IAsyncMobileRelayCommandWithBusyFactory asyncMobileRelayCommandWithBusyFactory,
        IEquityStopLossValueSourceFactory equityStopLossValueSourceFactory,
        IEquityStopLossNotificationsFactory equityStopLossNotificationsFactory,
        ISetEquityStopLossService setEquityStopLossService,
        Func<IRepositoryItemProvider<IFollower>, ISetEquityStopLossViewModelValidator> validatorFactory,
        Func<IFollower, IFollowerCurrencyNameValueSource> followerCurrencyNameValueSourceFactory,
        Func<IFollower, IFollowerCurrencyDigitsValueSource> followerCurrencyDigitsValueSourceFactory,
        IFollowerItemProviderFactory followerItemProviderFactory,
        IAutoCloseFollowerScreenServiceFactory autoCloseFollowerScreenServiceFactory,
        INavigationService navigationService,
        IMainThreadDispatcher mainThreadDispatcher,
        IPrivateCancellationTokenFactory privateCancellationTokenFactory,
        Validation.IValidationAdapterFactory validationAdapterFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
    {
        _equityStopLossValueSourceFactory = equityStopLossValueSourceFactory;
        _equityStopLossNotificationsFactory = equityStopLossNotificationsFactory;
        _setEquityStopLossService = setEquityStopLossService;
        _validatorFactory = validatorFactory;
        _followerCurrencyNameValueSourceFactory = followerCurrencyNameValueSourceFactory;
        _followerCurrencyDigitsValueSourceFactory = followerCurrencyDigitsValueSourceFactory;
        _followerItemProviderFactory = followerItemProviderFactory;
        _autoCloseFollowerScreenServiceFactory = autoCloseFollowerScreenServiceFactory;
        _navigationService = navigationService;

        _cancellationToken = privateCancellationTokenFactory.Create();

        // The field is created before ApplyCommand exists, which is why its change handler calls
        // the command null-conditionally.
        _equityLevelField = this.CreateMutable(0m, OnEquityLevelChanged);
        // Unknown until the follower and its limits are loaded.
        _minEquityStopLossField = this.CreateCalculatedField(nameof(MinEquityStopLoss), () => _minEquityStopLossValueSource?.Value);
        _maxEquityStopLossField = this.CreateCalculatedField(nameof(MaxEquityStopLoss), () => _maxEquityStopLossValueSource?.Value);

        ApplyCommand = asyncMobileRelayCommandWithBusyFactory.Create(ApplyAsync, ApplyCanExecute);
    }

    public override string AnalyticScreenId => AnalyticScreen.SetEquityStopLoss;

    public override string Title => MobileStrings.EquityStopLoss;

    public decimal EquityLevel
    {
        get => _equityLevelField.Get();
        set => _equityLevelField.Set(value);
    }

    public decimal? MinEquityStopLoss => _minEquityStopLossField.Value;

    public decimal? MaxEquityStopLoss => _maxEquityStopLossField.Value;

    public IAsyncMobileRelayCommandWithBusy ApplyCommand { get; }

    public IThreadSafeValueSourceViewModel<string> CurrencyNameViewModel
    {
        get => _currencyNameViewModel;
        private set => SetProperty(ref _currencyNameViewModel, value);
    }

    public IValueSourceViewModel<int> CurrencyDigitsViewModel => _currencyDigitsViewModel;

    protected override async Task InitializeAsync(SetEquityStopLossViewModelParameter parameters, IPublicCancellationToken cancellationToken)
    {
        // A null parameter falls back to id 0. If the provider has no item, no currency view
        // models are built and Apply stays disabled.
        _followerProvider = _followerItemProviderFactory.Create(parameters?.FollowerId ?? 0);
        // The handlers are attached first, so an item replacement or readiness change during the
        // rest of the setup still reaches them.
        _followerProvider.ItemUpdatedOrReplaced += OnFollowerProviderItemUpdatedOrReplaced;
        _followerProvider.IsReadyChanged += RaiseApplyCommandCanExecuteChanged;

        // Closes the screen when the follower or its strategy provider disappears.
        _autoCloseFollowerScreenService = _autoCloseFollowerScreenServiceFactory.Create(
            AutoCloseFollowerScreenSettings.CloseIfFollowerAndStrategyProviderDetailsIsMissing, this, _followerProvider);

        _minEquityStopLossValueSource = _equityStopLossValueSourceFactory.CreateMinEquityStopLossValueSourceForFollower(_followerProvider);
        _minEquityStopLossValueSource.Invalidated += OnLimitsInvalidated;
        _maxEquityStopLossValueSource = _equityStopLossValueSourceFactory.CreateMaxEquityStopLossValueSource(_followerProvider);
        _maxEquityStopLossValueSource.Invalidated += OnLimitsInvalidated;

        // The validator is built from the same provider. SetValidator hands it to the base page,
        // whose error changes feed HasErrors and so Apply's can-execute.
        _validator = _validatorFactory(_followerProvider);
        SetValidator(_validator);

        CreateFollowerViewModels();
        // The level is set only after the currency view models exist. For example, a follower with
        // no threshold starts at 0, and one with a threshold of 150 starts at 150.
        EquityLevel = _followerProvider.Item?.EquityStopLossThreshold ?? 0m;
        // Called once by hand, so the min and max fields and Apply reflect the sources made above
        // without waiting for an Invalidated event.
        OnLimitsInvalidated();

        await base.InitializeAsync(parameters, cancellationToken);
    }

    private void OnEquityLevelChanged(decimal equityLevel)
    {
        ApplyCommand?.RaiseCanExecuteChanged();
    }

    private void OnLimitsInvalidated()
    {
        // Both fields are refreshed together, because the min and max sources share this one
        // handler.
        _minEquityStopLossField.Refresh();
        _maxEquityStopLossField.Refresh();
        RaiseApplyCommandCanExecuteChanged();
    }

    /// <summary>
    /// Needs a follower; without one, nothing is created.
    /// </summary>
    private void CreateFollowerViewModels()
    {
        var follower = _followerProvider?.Item;
        if (follower is null)
            return;

        // The name view model goes through its setter, which raises its change. The digits view
        // model is assigned to the field directly, so its change is raised by hand just below.
        CurrencyNameViewModel = _followerCurrencyNameValueSourceFactory(follower).ToThreadSafeViewModel();
        _currencyDigitsViewModel = _followerCurrencyDigitsValueSourceFactory(follower).ToThreadSafeViewModel();
        _currencyDigitsViewModel.ValueSourceInvalidated += OnCurrencyDigitsInvalidated;
        RaisePropertyChanged(nameof(CurrencyDigitsViewModel));
        // The level rule formats with the currency digits.
        RaisePropertyChanged(nameof(EquityLevel));
    }

    private void DisposeFollowerViewModels()
    {
        CurrencyNameViewModel?.Dispose();
        CurrencyNameViewModel = null;

        // Unsubscribed before disposal, so a late invalidation cannot raise EquityLevel for a
        // disposed view model.
        if (_currencyDigitsViewModel is not null)
        {
            _currencyDigitsViewModel.ValueSourceInvalidated -= OnCurrencyDigitsInvalidated;
            _currencyDigitsViewModel.Dispose();
            _currencyDigitsViewModel = null;
            RaisePropertyChanged(nameof(CurrencyDigitsViewModel));
        }
    }

    private void OnCurrencyDigitsInvalidated() => RaisePropertyChanged(nameof(EquityLevel));

    private void OnFollowerProviderItemUpdatedOrReplaced()
    {
        // Old view models are disposed before new ones are built, so nothing stays bound to the
        // previous follower.
        DisposeFollowerViewModels();
        CreateFollowerViewModels();
        RaiseApplyCommandCanExecuteChanged();
    }

    private bool ApplyCanExecute()
    {
        var followerProvider = _followerProvider;
        // The field is read once into a local, so every check tests the same provider.
        return followerProvider is not null && followerProvider.Item is not null && followerProvider.IsReady && !HasErrors;
    }

    /// <summary>
    /// A level of 0 removes the equity stop loss. The notification is shown for every result;
    /// only a set or removed stop loss leads back to the follower's details.
    /// </summary>
    private async Task ApplyAsync()
    {
        var follower = _followerProvider?.Item;
        if (follower is null)
            return;

        // Any level of 0 or below becomes null and removes the stop loss; 150 is sent as 150.
        decimal? equityLevel = EquityLevel > 0 ? EquityLevel : null;
        var result = await _setEquityStopLossService
            .SetAsync(equityLevel, follower, _cancellationToken.PublicToken)
            .HandleCancellationForValueTypeResult();
        // Returns with no notification if the screen was disposed during the request or no result
        // came back.
        if (_cancellationToken.IsCanceled || result is null)
            return;

        _equityStopLossNotificationsFactory
            .CreateResultNotification(result.Value, follower.GetStrategyProviderName(), CurrencyNameViewModel?.Value ?? string.Empty,
                _currencyDigitsViewModel?.Value ?? 0)
            .Show();

        // Any other result code still shows its notification but leaves the user on this screen.
        if (result.Value.Code is SetEquityThresholdResultCode.SetSuccessfully or SetEquityThresholdResultCode.RemovedSuccessfully)
        {
            _navigationService.SetBackStack(BackStackConfigurationFactory.CopyApp.CreateWithFollowerDetails(follower.Id));
        }
    }

    /// <summary>
    /// A named method, so the same delegate can be unsubscribed in Dispose.
    /// </summary>
    private void RaiseApplyCommandCanExecuteChanged() => ApplyCommand.RaiseCanExecuteChanged();

    /// <summary>
    /// !HasErrors is part of can-execute, so every error change must re-query the command.
    /// </summary>
    protected override void OnErrorsChanged()
    {
        base.OnErrorsChanged();
        ApplyCommand?.RaiseCanExecuteChanged();
    }

    public override void Dispose()
    {
        // The provider is null when InitializeAsync never ran, so the handlers are only removed
        // when it exists.
        if (_followerProvider is not null)
        {
            _followerProvider.ItemUpdatedOrReplaced -= OnFollowerProviderItemUpdatedOrReplaced;
            _followerProvider.IsReadyChanged -= RaiseApplyCommandCanExecuteChanged;
        }

        // The token is cancelled before the command is disposed, so a pending apply that finishes
        // later stops at the IsCanceled check.
        _cancellationToken.Cancel();

        ApplyCommand.Dispose();
        // DisposeFollowerViewModels checks each view model for null, so it works whether or not
        // they were built.
        DisposeFollowerViewModels();

        if (_minEquityStopLossValueSource is not null)
        {
            _minEquityStopLossValueSource.Invalidated -= OnLimitsInvalidated;
            _minEquityStopLossValueSource.Dispose();
        }

        if (_maxEquityStopLossValueSource is not null)
        {
            _maxEquityStopLossValueSource.Invalidated -= OnLimitsInvalidated;
            _maxEquityStopLossValueSource.Dispose();
        }

        _validator?.Dispose();
        _autoCloseFollowerScreenService?.Dispose();
        _followerProvider?.Dispose();
        // These fields were created in the constructor and always exist, so they are disposed
        // without checks.
        _equityLevelField.Dispose();
        _minEquityStopLossField.Dispose();
        _maxEquityStopLossField.Dispose();

        base.Dispose();
    }
}
