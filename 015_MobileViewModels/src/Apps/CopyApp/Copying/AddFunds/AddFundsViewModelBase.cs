/*
 * Holds the shared state and lifecycle of the add-funds screen: the account selector, the tracked
 * follower, the entered amount and the available funds of the selected account. InitializeAsync
 * waits for the parent-accounts repository, binds a follower provider to the follower passed in,
 * and builds the currency, value-source and validation view models. It then loads the available
 * funds and marks the page as initialized. A change of selected account, or of the follower list,
 * goes through TryTakeFollowerFromSelectedAccount, which may hand off to another screen, reloads
 * the funds and repoints the provider. When the follower item is updated or replaced, the inner
 * view models are torn down and rebuilt through the virtual create and dispose hooks.
 */
using Core.Binding.Core;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Analytic;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.Account;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.Equity;
using Mobile.Domain.Copy.Followers.FundsManagement;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Extensions;
using Mobile.Domain.PopupNotifications;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.AutoCloseFollowerScreen;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.ValueSources;
using Mobile.ViewModels.ValueSources.Threading;
using System.Threading.Tasks;
using static Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using static Core.Tools.Threading.SafeFields.CalculatedFields;
using static Core.Tools.Threading.SafeFields.ThreadSafeFields;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.AddFunds;

public abstract class AddFundsViewModelBase : PageViewModel<AddFundsViewModelParameter>
{
  private static readonly ILogger _logger = GetClassLogger(nameof(AddFundsViewModelBase));

  private readonly IThreadSafeField<decimal> _amountField;
  private readonly IAutoCloseFollowerScreenServiceFactory _autoCloseFollowerScreenServiceFactory;
  private readonly ICalculatedField<decimal?> _availableFundsField;
  private readonly IAvailableFundsService _availableFundsService;
  private readonly ICalculatedField<string> _availableFundsStringField;
  private readonly ICopyAccountScreenSwitcherService _copyAccountScreenSwitcherService;
  private readonly IStartCopyingAccountFilter _filter;
  private readonly Func<IFollower, IFollowerCurrencyDigitsValueSource> _followerCurrencyDigitsValueSourceFactory;
  private readonly Func<IFollower, IFollowerCurrencyNameValueSource> _followerCurrencyNameValueSourceFactory;
  private readonly IFollowerFormattedEquityValueSourceFactory _followerFormattedEquityValueSourceFactory;
  private readonly IFollowerItemProviderFactory _followerItemProviderFactory;
  private readonly IFollowerRepository _followerRepository;
  private readonly IMoneyFormatter _moneyFormatter;
  private readonly IParentAccountsPlantsRepository _parentAccountsPlantsRepository;
  private readonly ISingleStatePopupNotificationFactory _popupNotificationFactory;
  private readonly IStrategyContext _strategyContext;
  private readonly IStrategyFollowerDetectionService _strategyFollowerDetectionService;
  private readonly Func<IStrategyProvider, IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelFactory;
  private readonly IThreadSafeField<IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelField;
  /// <summary>
  /// Cancelled in Dispose; async methods check IsCanceled after each await, so results that arrive
  /// after disposal are dropped.
  /// </summary>
  protected readonly IPrivateCancellationToken CancellationToken;

  /// <summary>
  /// Created in InitializeAsync, so it stays null when the follower parameter was null.
  /// </summary>
  private IAutoCloseFollowerScreenService? _autoCloseFollowerScreenService;
  /// <summary>
  /// Holds the latest result of GetAvailableFundsAsync; it is null before the first load and after
  /// a load that returned null.
  /// </summary>
  private AvailableFundsInfo? _availableFundsInfo;

  private IValueSourceViewModel<int>? _currencyDigitsViewModel;
  private IThreadSafeValueSourceViewModel<string>? _currencyNameViewModel;
  private IThreadSafeValueSourceViewModel<string>? _formattedEquityViewModel;

  /// <summary>
  /// Set only at the end of InitializeAsync, so screen switching stays off while the page is being
  /// set up.
  /// </summary>
  private bool _initialized;

  protected ActionMenuLocation ActionMenuLocation;
  protected IFollowerFormattedEquityValueSource? FollowerFormattedEquityValueSource;
  /// <summary>
  /// Null until InitializeAsync creates it; the event handlers return early while it is null.
  /// </summary>
  protected IRepositoryItemProvider<IFollower>? FollowerProvider;

  protected AddFundsViewModelBase(
    Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
    IFollowerRepository followerRepository,
    IFollowerFormattedEquityValueSourceFactory followerFormattedEquityValueSourceFactory,
    Func<IFollower, IFollowerCurrencyNameValueSource> followerCurrencyNameValueSourceFactory,
    IMainThreadDispatcher mainThreadDispatcher,
    IFollowerItemProviderFactory followerItemProviderFactory,
    IAutoCloseFollowerScreenServiceFactory autoCloseFollowerScreenServiceFactory,
    IMoneyFormatter moneyFormatter,
    IPrivateCancellationTokenFactory privateCancellationTokenFactory,
    Func<IFollower, IFollowerCurrencyDigitsValueSource> followerCurrencyDigitsValueSourceFactory,
    IAvailableFundsService availableFundsService,
    IAccountSelectorViewModelFactory accountSelectorItemViewModelFactory,
    ISingleStatePopupNotificationFactory popupNotificationFactory,
    IStrategyFollowerDetectionService strategyFollowerDetectionService,
    Func<Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector.IParentAccountsPlantsRepository> parentAccountsPlantsRepositoryFactory,
    IStrategyContextFactory strategyContextFactory,
    Func<Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector.IParentAccountsPlantsRepository, IStrategyContext, IStartCopyingAccountFilter>
      startCopyingAccountFilterFactory,
    ICopyAccountScreenSwitcherService copyAccountScreenSwitcherService,
    Validation.IValidationAdapterFactory validationAdapterFactory)
    : base(mainThreadDispatcher, privateCancellationTokenFactory, validationAdapterFactory)
  {
    // The amount starts at zero, which keeps the derived add command disabled until the user
    // enters a value.
    _amountField = CreateMutable(this, 0.00m);
    _strategyProviderTitleViewModelFactory = strategyProviderTitleViewModelFactory;
    _followerRepository = followerRepository;
    _followerItemProviderFactory = followerItemProviderFactory;
    _autoCloseFollowerScreenServiceFactory = autoCloseFollowerScreenServiceFactory;
    _moneyFormatter = moneyFormatter;
    _followerCurrencyDigitsValueSourceFactory = followerCurrencyDigitsValueSourceFactory;
    _availableFundsService = availableFundsService;
    _popupNotificationFactory = popupNotificationFactory;
    _strategyFollowerDetectionService = strategyFollowerDetectionService;
    _copyAccountScreenSwitcherService = copyAccountScreenSwitcherService;
    _followerFormattedEquityValueSourceFactory = followerFormattedEquityValueSourceFactory;
    _followerCurrencyNameValueSourceFactory = followerCurrencyNameValueSourceFactory;

    CancellationToken = privateCancellationTokenFactory.Create();

    // The repository and the strategy context feed the account filter, which in turn feeds the
    // account selector; all of these are owned and disposed by this class.
    _parentAccountsPlantsRepository = parentAccountsPlantsRepositoryFactory();
    _strategyContext = strategyContextFactory.Create();
    _filter = startCopyingAccountFilterFactory(_parentAccountsPlantsRepository, _strategyContext);
    AccountSelectorViewModel = accountSelectorItemViewModelFactory.Create(_filter);
    // Both the selector event and the follower-list event use the same handler, and both are
    // unsubscribed in Dispose.
    AccountSelectorViewModel.SelectedAccountChanged += TryTakeFollowerFromSelectedAccount;

    _followerRepository.Followers.Changed += TryTakeFollowerFromSelectedAccount;

    _strategyProviderTitleViewModelField = CreateMutable<IStrategyProviderTitleViewModel>(this);
    // Derived from _availableFundsInfo; it changes only when RefreshAvailableFundsAsync calls
    // Refresh.
    _availableFundsField = CreateCalculatedField(this, nameof(AvailableFunds), () => _availableFundsInfo?.AvailableFunds);
    _availableFundsStringField = CreateCalculatedField<string>(this, nameof(AvailableFundsString),
      CalculateAvailableFundsStringField);
  }

  protected string? SelectedAccountDepositCurrency => AccountSelectorViewModel.SelectedAccount?.Account.DepositCurrency;

  public IValueSourceViewModel<int>? CurrencyDigitsViewModel
  {
    get => _currencyDigitsViewModel;
    private set => SetProperty(ref _currencyDigitsViewModel, value);
  }

  public IAccountSelectorViewModel AccountSelectorViewModel { get; }

  public IThreadSafeValueSourceViewModel<string>? CurrencyNameViewModel
  {
    get => _currencyNameViewModel;
    private set => SetProperty(ref _currencyNameViewModel, value);
  }

  public override string Title => MobileStrings.RestartCopying.ToTitleCase();
  public decimal? AvailableFunds => _availableFundsField.Value;

  public IStrategyProviderTitleViewModel? StrategyProviderTitleViewModel
  {
    get => _strategyProviderTitleViewModelField.Get();
    private set => _strategyProviderTitleViewModelField.Set(value);
  }

  public decimal Amount
  {
    get => _amountField.Get();
    set => _amountField.Set(value);
  }

  public string AvailableFundsString => _availableFundsStringField.Value;

  public IThreadSafeValueSourceViewModel<string>? FormattedEquityViewModel
  {
    get => _formattedEquityViewModel;
    private set => SetProperty(ref _formattedEquityViewModel, value);
  }

  public IFollower? Follower => FollowerProvider?.Item;

  private void TryTakeFollowerFromSelectedAccount()
  {
    // Before initialization the provider is null, so events that arrive then stop at the check
    // below.
    var strategyProvider = FollowerProvider?.Item?.StrategyProvider;
    var account = AccountSelectorViewModel.SelectedAccount?.Account;

    if (strategyProvider is null || account is null)
      return;

    // Once initialized, the switcher may move to another screen for this strategy provider and
    // account; when it reports a switch, this screen does nothing more.
    if (_initialized &&
      _copyAccountScreenSwitcherService.SwitchScreenIfNeeded(strategyProvider, account, this, ActionMenuLocation))
      return;

    // Started without awaiting, so the follower lookup below runs while the funds request is still
    // in flight.
    RefreshAvailableFundsAsync();

    // When the new account has a follower for this strategy provider, the provider is repointed to
    // it; otherwise it keeps tracking the previous follower. The null-forgiving operator holds
    // because the provider's item was non-null above.
    var follower = _strategyFollowerDetectionService.FindFollowerForStrategyProvider(strategyProvider, account);
    if (follower is not null)
      FollowerProvider!.ItemId = follower.Id;
  }

  protected async Task RefreshAvailableFundsAsync()
  {
    var account = AccountSelectorViewModel.SelectedAccount?.Account;
    if (account is null)
      return;

    _availableFundsInfo = await _availableFundsService
      .GetAvailableFundsAsync(account.TraderLogin, account.PlantId, false, CancellationToken.PublicToken)
      .HandleCancellationForNullable();

    // A cancellation after disposal must not touch the fields or show a popup.
    if (CancellationToken.IsCanceled)
      return;

    // A failed load shows an error, yet the fields are still refreshed. AvailableFunds then
    // becomes null, so AvailableFundsString becomes empty.
    if (_availableFundsInfo is null)
      ShowErrorNotification();

    _availableFundsField.Refresh();
    _availableFundsStringField.Refresh();
  }

  private void ShowErrorNotification() =>
    _popupNotificationFactory.CreateError(MobileStrings.Error_WithExclamationPoint,
      MobileStrings.AnErrorOccurredWeApologizeForTheInconvenience).ShowWithLowestPriority();

  /// <summary>
  /// Does nothing until the provider has a follower.
  /// </summary>
  protected virtual void CreateCurrencyViewModels()
  {
    if (FollowerProvider?.Item is null)
      return;

    var follower = FollowerProvider.Item;
    FollowerFormattedEquityValueSource = _followerFormattedEquityValueSourceFactory.Create(follower);
    FormattedEquityViewModel = FollowerFormattedEquityValueSource.ToThreadSafeViewModel();

    // Selects the follower's parent account in the selector whenever the follower records one.
    if (follower.ParentAccountParameters is not null)
      AccountSelectorViewModel.SetSelectedAccountByAccountParameters(follower.ParentAccountParameters.Value);

    StrategyProviderTitleViewModel = _strategyProviderTitleViewModelFactory(follower.StrategyProvider);
    CurrencyNameViewModel = _followerCurrencyNameValueSourceFactory(follower).ToThreadSafeViewModel();
    CurrencyDigitsViewModel = _followerCurrencyDigitsValueSourceFactory(follower).ToThreadSafeViewModel();
  }

  protected override async Task InitializeAsync(AddFundsViewModelParameter parameters,
    IPublicCancellationToken cancellationToken)
  {
    // Without a follower the page is left with no provider, no view models and _initialized still
    // false.
    if (parameters.Follower is null)
    {
      _logger.Error("Add Funds opened with Follower == null");
      return;
    }

    // Waits for the parent-accounts repository before the follower and the account-dependent views
    // are built.
    await _parentAccountsPlantsRepository.ReadyAsync(cancellationToken);

    FollowerProvider = _followerItemProviderFactory.Create(parameters.Follower.Id);
    // Points the shared strategy context, which the account filter was built with, at this
    // follower's strategy provider.
    _strategyContext.Value = FollowerProvider.Item?.StrategyProvider;
    FollowerProvider.ItemUpdatedOrReplaced += OnFollowerProviderItemUpdatedOrReplaced;
    ActionMenuLocation = parameters.ActionMenuLocation;

    _autoCloseFollowerScreenService = _autoCloseFollowerScreenServiceFactory.Create(
      AutoCloseFollowerScreenSettings.CloseIfFollowerAndStrategyProviderDetailsIsMissing, this, FollowerProvider);

    // Currency view models come first, so that CurrencyDigitsViewModel exists when the
    // available-funds string is computed; CreateInnerViewModels uses the same order.
    CreateCurrencyViewModels();
    CreateValueSources();
    CreateValidationViewModels();

    // Awaited here, so the base initialization and the _initialized flag follow the first funds
    // load.
    await RefreshAvailableFundsAsync();

    await base.InitializeAsync(parameters, cancellationToken);
    _initialized = true;
  }

  /// <summary>
  /// Returns an empty string if the currency, the funds or the digits are missing. For example,
  /// with 1250.5 available, a deposit currency and 2 digits, those three values go to the
  /// formatter.
  /// </summary>
  private string CalculateAvailableFundsStringField()
  {
    if (string.IsNullOrEmpty(SelectedAccountDepositCurrency) || AvailableFunds is null ||
        CurrencyDigitsViewModel is null)
      return string.Empty;

    return _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(AvailableFunds.Value, SelectedAccountDepositCurrency,
      CurrencyDigitsViewModel.Value);
  }

  /// <summary>
  /// An empty hook that subclasses override to release what CreateValidationViewModels built.
  /// </summary>
  protected virtual void DisposeValidationViewModels()
  {
  }

  /// <summary>
  /// Each view model is nulled through its setter after disposal, so the next teardown pass skips
  /// it.
  /// </summary>
  private void DisposeCurrencyViewModels()
  {
    FormattedEquityViewModel?.Dispose();
    FormattedEquityViewModel = null;
    CurrencyNameViewModel?.Dispose();
    CurrencyNameViewModel = null;
    CurrencyDigitsViewModel?.Dispose();
    CurrencyDigitsViewModel = null;
  }

  /// <summary>
  /// The follower item changed, so every view model built from it is rebuilt from the new item.
  /// </summary>
  private void OnFollowerProviderItemUpdatedOrReplaced()
  {
    RaisePropertyChanged(nameof(Follower));
    DisposeViewModels();
    CreateInnerViewModels();
  }

  private void DisposeViewModels()
  {
    DisposeCurrencyViewModels();
    DisposeValueSources();
    DisposeValidationViewModels();
  }

  /// <summary>
  /// An empty hook that subclasses override to release what CreateValueSources built.
  /// </summary>
  protected virtual void DisposeValueSources()
  {
  }

  private void CreateInnerViewModels()
  {
    CreateCurrencyViewModels();
    CreateValueSources();
    CreateValidationViewModels();
  }

  /// <summary>
  /// An empty hook that subclasses override; it is called after the currency view models exist.
  /// </summary>
  protected virtual void CreateValueSources()
  {
  }

  /// <summary>
  /// An empty hook that subclasses override; it is called last in both the initialization and
  /// rebuild sequences.
  /// </summary>
  protected virtual void CreateValidationViewModels()
  {
  }

  public override void Dispose()
  {
    // Handlers are removed before cancelling and disposing, so no event can rebuild view models or
    // start a funds load during teardown.
    if (FollowerProvider is not null)
      FollowerProvider.ItemUpdatedOrReplaced -= OnFollowerProviderItemUpdatedOrReplaced;

    AccountSelectorViewModel.SelectedAccountChanged -= TryTakeFollowerFromSelectedAccount;
    _followerRepository.Followers.Changed -= TryTakeFollowerFromSelectedAccount;

    // Cancelled before the view models are disposed, so pending awaits end on the IsCanceled
    // checks.
    CancellationToken.Cancel();
    DisposeViewModels();

    CurrencyNameViewModel?.Dispose();
    _autoCloseFollowerScreenService?.Dispose();
    FollowerProvider?.Dispose();
    AccountSelectorViewModel.Dispose();
    _strategyProviderTitleViewModelField.Dispose();
    _amountField.Dispose();
    _parentAccountsPlantsRepository.Dispose();
    _strategyContext.Dispose();
    _filter.Dispose();

    base.Dispose();
  }
}
