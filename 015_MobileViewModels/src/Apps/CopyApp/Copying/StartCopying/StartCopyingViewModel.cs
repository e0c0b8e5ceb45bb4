/*
 * The constructor builds the parts that live as long as the screen: repository, strategy context,
 * account filter, selector and commands. InitializeAsync waits for the repository, then subscribes
 * to the strategy provider. Each time the provider is replaced, the strategy children are torn
 * down and built again: title, minimum investment source, fees, rule validator, warnings and
 * errors. A change of account either hands the screen over to another one, but only after
 * initialization, or refreshes the available funds. Dispose first cancels any pending funds
 * request, then tears down the strategy children before the shared parts they were built from.
 */
using System.Threading.Tasks;
using Core.Binding.Core;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.Validation;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Copy.StrategyProviders.ValueSources;
using Mobile.Domain.Extensions;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Apps.CopyApp.Copying.AccountSelector;
using Mobile.ViewModels.Apps.CopyApp.Copying.RestartCopying;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Notifications;
using Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying.Validation;
using Mobile.ViewModels.Apps.CopyApp.RoiChart;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Browser;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Extensions;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Analytic;
using Mobile.ViewModels.Services.Copy;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

/// <summary>
/// Screen that starts copying a strategy from one of the user's accounts with an amount. The
/// account selector lists the accounts that may copy the strategy; choosing one that already
/// follows it switches to the add funds or restart screen. The start itself is the
/// StartCopyingCommand, enabled while the amount is valid and the rules allow the start.
/// </summary>
[Export(InstanceKind.Transient, typeof(IStartCopyingViewModel), typeof(StartCopyingViewModel))]
public sealed class StartCopyingViewModel : PageViewModel<StartCopyingViewModelParameters>, IStartCopyingViewModel
{
    private readonly IAmountVariableValueSource _amountValueSource;
    private readonly IAvailableFundsService _availableFundsService;
    /// <summary>
    /// Builds one validator per strategy; the warnings and errors view models share the same
    /// instance.
    /// </summary>
    private readonly Func<IStrategyProvider, ISelectedAccountProvider, ICanStartCopyValidator> _canStartCopyValidatorFactory;
    /// <summary>
    /// Used for every available funds request, including the one made during initialization, and
    /// cancelled in Dispose.
    /// </summary>
    private readonly IPrivateCancellationToken _cancellationToken;
    private readonly ICopyAccountScreenSwitcherService _copyAccountScreenSwitcherService;
    private readonly Func<ICanStartCopyValidator, IStartCopyingErrorsViewModel> _errorsViewModelFactory;
    private readonly IStartCopyingFeesViewModelFactory _feesViewModelFactory;
    private readonly IStartCopyingAccountFilter _filter;
    private readonly IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory _minInvestmentValueSourceFactory;
    private readonly IMoneyFormatter _moneyFormatter;
    private readonly IParentAccountsPlantsRepository _parentAccountsPlantsRepository;
    private readonly IStrategyContext _strategyContext;
    private readonly IStrategyProviderItemProviderFactory _strategyProviderItemProviderFactory;
    private readonly Func<IStrategyProvider, IStrategyProviderTitleViewModel> _strategyProviderTitleViewModelFactory;
    private readonly Func<ICanStartCopyValidator, ISelectedAccountProvider, IStartCopyingWarningsViewModel> _warningsViewModelFactory;

    private ActionMenuLocation _actionMenuLocation;
    /// <summary>
    /// Null until a funds request has completed for some account.
    /// </summary>
    private AvailableFundsInfo? _availableFundsInfo;
    private ICanStartCopyValidator? _canStartCopyValidator;
    /// <summary>
    /// Set only at the end of InitializeAsync. Until then account changes never switch screens, so
    /// the selection made during initialization stays on this screen.
    /// </summary>
    private bool _initialized;
    private IMinInvestmentInCurrentTraderAccountCurrencyValueSource? _minInvestmentValueSource;
    /// <summary>
    /// Null until InitializeAsync creates it, and it stays null when the parameters are null or
    /// initialization is cancelled.
    /// </summary>
    private IRepositoryItemProvider<IStrategyProvider>? _strategyProviderProvider;

    public StartCopyingViewModel(IMainThreadDispatcher mainThreadDispatcher,
                                 IPrivateCancellationTokenFactory privateCancellationTokenFactory,
                                 IStartCopyingViewModelValidator validator,
                                 IValidationAdapterFactory validationAdapterFactory,
                                 IStrategyProviderItemProviderFactory strategyProviderItemProviderFactory,
                                 IStrategyContextFactory strategyContextFactory,
                                 Func<IParentAccountsPlantsRepository> parentAccountsPlantsRepositoryFactory,
                                 Func<IParentAccountsPlantsRepository, IStrategyContext, IStartCopyingAccountFilter> startCopyingAccountFilterFactory,
                                 IAccountSelectorViewModelFactory accountSelectorViewModelFactory,
                                 IAmountVariableValueSource amountValueSource,
                                 IAvailableFundsService availableFundsService,
                                 IMoneyFormatter moneyFormatter,
                                 Func<IStrategyProvider, IStrategyProviderTitleViewModel> strategyProviderTitleViewModelFactory,
                                 IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory minInvestmentValueSourceFactory,
                                 IStartCopyingFeesViewModelFactory feesViewModelFactory,
                                 Func<IStrategyProvider, ISelectedAccountProvider, ICanStartCopyValidator> canStartCopyValidatorFactory,
                                 Func<ICanStartCopyValidator, IStartCopyingErrorsViewModel> errorsViewModelFactory,
                                 Func<ICanStartCopyValidator, ISelectedAccountProvider, IStartCopyingWarningsViewModel> warningsViewModelFactory,
                                 IStartCopyingCommandFactory startCopyingCommandFactory,
                                 IStartCopyingNotificationsFactory startCopyingNotificationsFactory,
                                 ICopyAccountScreenSwitcherService copyAccountScreenSwitcherService,
                                 IBrowserViewModelFactory browserViewModelFactory,
                                 IBuildConfiguration buildConfiguration,
                                 ILinkLocalizationService linkLocalizationService,
                                 INavigationService navigationService,
                                 IMobileRelayCommandFactory mobileRelayCommandFactory)
        : base(mainThreadDispatcher, privateCancellationTokenFactory, validator, validationAdapterFactory, ValidationMode.OnPropertyChanged)
    {
        _strategyProviderItemProviderFactory = strategyProviderItemProviderFactory;
        _amountValueSource = amountValueSource;
        _availableFundsService = availableFundsService;
        _moneyFormatter = moneyFormatter;
        _strategyProviderTitleViewModelFactory = strategyProviderTitleViewModelFactory;
        _minInvestmentValueSourceFactory = minInvestmentValueSourceFactory;
        _feesViewModelFactory = feesViewModelFactory;
        _canStartCopyValidatorFactory = canStartCopyValidatorFactory;
        _errorsViewModelFactory = errorsViewModelFactory;
        _warningsViewModelFactory = warningsViewModelFactory;
        _copyAccountScreenSwitcherService = copyAccountScreenSwitcherService;
        // This token belongs to the view model and is separate from the one InitializeAsync
        // receives, so requests started by later account changes can still be cancelled.
        _cancellationToken = privateCancellationTokenFactory.Create();

        // The filter takes the repository and the context, and the selector is built from the
        // filter.
        _parentAccountsPlantsRepository = parentAccountsPlantsRepositoryFactory();
        _strategyContext = strategyContextFactory.Create();
        _filter = startCopyingAccountFilterFactory(_parentAccountsPlantsRepository, _strategyContext);
        AccountSelectorViewModel = accountSelectorViewModelFactory.Create(_filter);
        // Subscribed before any account is selected, so the selection made in InitializeAsync also
        // reaches OnSelectedAccountChanged while _initialized is still false.
        AccountSelectorViewModel.SelectedAccountChanged += OnSelectedAccountChanged;
        _amountValueSource.Invalidated += OnAmountChanged;

        // Built once for the screen; OnAmountChanged and OnStrategyProviderReplaced ask it to
        // re-query whether it can run.
        StartCopyingCommand = startCopyingCommandFactory.Create(_strategyContext, _amountValueSource, validator, this);
        // The EULA link is formatted with the current language before the browser page is pushed.
        ShowEulaCommand = mobileRelayCommandFactory.Create(() =>
            navigationService.Push(browserViewModelFactory.Create(linkLocalizationService.FormatLinkWithLanguage(buildConfiguration.EulaLink), MobileStrings.CtraderEula)));
        ShowAmountInfoCommand = mobileRelayCommandFactory.Create(() =>
            startCopyingNotificationsFactory.CreateAmountTooltipNotification().ShowWithLowestPriority());
    }

    public override string Title => MobileStrings.StartCopying;

    public override string AnalyticScreenId => AnalyticScreen.StartCopying;

    public decimal Amount
    {
        get => _amountValueSource.Value;
        set => _amountValueSource.SetValue(value);
    }

    /// <summary>
    /// Read live from the selector's digits source; OnSelectedAccountChanged announces it again.
    /// </summary>
    public int AssetDigits => AccountSelectorViewModel.SelectedAccountDepositAssetDigitsValueSource.Value;

    /// <summary>
    /// Null while no strategy is loaded.
    /// </summary>
    public decimal? MinInvestmentInAccountCurrency => _minInvestmentValueSource?.Value;

    public decimal? AvailableFunds => _availableFundsInfo?.AvailableFunds;

    /// <summary>
    /// Null when no account is selected.
    /// </summary>
    public string SelectedAccountDepositCurrency => AccountSelectorViewModel.SelectedAccount?.Account.DepositCurrency;

    public string StickyButtonTitle => MobileStrings.StartCopying;

    /// <summary>
    /// Empty until funds are known and the selected account has a non-empty deposit currency.
    /// </summary>
    public string AvailableFundsFormatted =>
        AvailableFunds is { } funds && !string.IsNullOrEmpty(SelectedAccountDepositCurrency)
            ? _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(funds, SelectedAccountDepositCurrency, AssetDigits)
            : string.Empty;

    /// <summary>
    /// This and the next three are null before a strategy is loaded and stay null when the provider
    /// has no item.
    /// </summary>
    public IStartCopyingFeesViewModel FeesViewModel { get; private set; }

    public IStartCopyingWarningsViewModel WarningsViewModel { get; private set; }

    public IStartCopyingErrorsViewModel ErrorsViewModel { get; private set; }

    public IStrategyProviderTitleViewModel StrategyProviderTitleViewModel { get; private set; }

    public IMobileCommand StartCopyingCommand { get; }

    public IMobileCommand ShowEulaCommand { get; }

    public IMobileCommand ShowAmountInfoCommand { get; }

    public IAccountSelectorViewModel AccountSelectorViewModel { get; }

    protected override async Task InitializeAsync(StartCopyingViewModelParameters parameters, IPublicCancellationToken cancellationToken)
    {
        await base.InitializeAsync(parameters, cancellationToken);
        // With null parameters the screen stays empty: nothing is loaded or selected, and
        // _initialized stays false.
        if (parameters is null)
            return;

        // The account filter reads this repository, so it is ready before the strategy is set.
        await _parentAccountsPlantsRepository.ReadyAsync(cancellationToken);
        // A cancel while waiting leaves the screen uninitialized, with no strategy subscription.
        if (cancellationToken.IsCanceled)
            return;

        _actionMenuLocation = parameters.ActionMenuLocation;
        _strategyProviderProvider = _strategyProviderItemProviderFactory.Create(parameters.StrategyProviderId);
        // Subscribed before the direct call, so later replacements also rebuild; the direct call
        // handles the item that is already there.
        _strategyProviderProvider.ItemReplaced += OnStrategyProviderReplaced;
        OnStrategyProviderReplaced();

        // Explicit account parameters take precedence. Otherwise a not followed account is chosen,
        // which needs the strategy item. With neither, nothing is selected here.
        if (parameters.SelectedAccountParameters is { } accountParameters)
            AccountSelectorViewModel.SetSelectedAccountByAccountParameters(accountParameters);
        else if (_strategyProviderProvider.Item is { } strategyProvider)
            AccountSelectorViewModel.SelectNotFollowedAccount(strategyProvider);

        // Awaited so funds are requested for the current selection even when no selection change
        // was raised, and before _initialized is set.
        await RefreshAvailableFundsAsync();
        _initialized = true;
    }

    /// <summary>
    /// The strategy's own view models and validators are rebuilt for the strategy now loaded.
    /// </summary>
    private void OnStrategyProviderReplaced()
    {
        // The old children go first, so only one set of strategy subscriptions exists at a time.
        DisposeStrategyViewModels();
        var strategyProvider = _strategyProviderProvider?.Item;
        // The context is set even to null, so the filter and the command, which hold the same
        // context, see the strategy go.
        _strategyContext.Value = strategyProvider;
        if (strategyProvider is null)
            return;

        StrategyProviderTitleViewModel = _strategyProviderTitleViewModelFactory(strategyProvider);
        // The selector is passed as the account source, so the minimum follows the selected
        // account.
        _minInvestmentValueSource = _minInvestmentValueSourceFactory.Create(strategyProvider, AccountSelectorViewModel);
        // This handler is removed in DisposeStrategyViewModels before the source is disposed.
        _minInvestmentValueSource.Invalidated += OnMinInvestmentChanged;
        FeesViewModel = _feesViewModelFactory.Create(strategyProvider,
                                                     _minInvestmentValueSource,
                                                     AccountSelectorViewModel.SelectedAccountDepositAssetNameValueSource,
                                                     AccountSelectorViewModel.SelectedAccountDepositAssetDigitsValueSource);
        // The selector serves as the selected account provider, so the validator and warnings
        // follow the current selection.
        _canStartCopyValidator = _canStartCopyValidatorFactory(strategyProvider, AccountSelectorViewModel);
        WarningsViewModel = _warningsViewModelFactory(_canStartCopyValidator, AccountSelectorViewModel);
        ErrorsViewModel = _errorsViewModelFactory(_canStartCopyValidator);
        // Added so the page's validation includes the rule errors; removed again before the errors
        // are disposed.
        AddChildrenForValidation(ErrorsViewModel);
        // Every child property may now point at a new object, so all are announced, and the
        // command re-checks against the new validator.
        RaiseAllPropertiesChanged();
        StartCopyingCommand.RaiseCanExecuteChanged();
    }

    private void OnSelectedAccountChanged()
    {
        // Both values may be null: before the strategy loads, or while nothing is selected.
        var strategyProvider = _strategyProviderProvider?.Item;
        var account = AccountSelectorViewModel.SelectedAccount?.Account;
        // An account that already follows the strategy is handled by the add funds or restart
        // screen, which replaces this one.
        if (_initialized && strategyProvider is not null && account is not null &&
            _copyAccountScreenSwitcherService.SwitchScreenIfNeeded(strategyProvider, account, this, _actionMenuLocation))
            return;

        // Currency and digits are read live from the selector, so change notices are all that is
        // needed.
        RaisePropertyChanged(nameof(SelectedAccountDepositCurrency));
        RaisePropertyChanged(nameof(AssetDigits));
        // Not awaited; HandleCancellation covers a request that Dispose cancels.
        RefreshAvailableFundsAsync().HandleCancellation();
    }

    private async Task RefreshAvailableFundsAsync()
    {
        var account = AccountSelectorViewModel.SelectedAccount?.Account;
        // Nothing is requested while no account is selected.
        if (account is null)
            return;

        // The request is made by the account's trader login and plant, with the screen's own
        // token, so Dispose can end it.
        _availableFundsInfo = await _availableFundsService
                                    .GetAvailableFundsAsync(account.TraderLogin, account.PlantId, false, _cancellationToken.PublicToken)
                                    .HandleCancellationForNullable();
        RaisePropertyChanged(nameof(AvailableFunds));
        RaisePropertyChanged(nameof(AvailableFundsFormatted));
    }

    private void OnAmountChanged()
    {
        RaisePropertyChanged(nameof(Amount));
        // Whether the command can run depends on the amount, so it is re-queried on every change.
        StartCopyingCommand.RaiseCanExecuteChanged();
    }

    private void OnMinInvestmentChanged()
    {
        RaisePropertyChanged(nameof(MinInvestmentInAccountCurrency));
        // Amount itself is unchanged; it is announced again so its checks see the new minimum.
        RaisePropertyChanged(nameof(Amount));
    }

    private void DisposeStrategyViewModels()
    {
        // Errors leave validation before disposal, so the page never validates a disposed child.
        if (ErrorsViewModel is not null)
        {
            RemoveChildrenFromValidation(ErrorsViewModel);
            ErrorsViewModel.Dispose();
            ErrorsViewModel = null;
        }
        (WarningsViewModel as IDisposable)?.Dispose();
        WarningsViewModel = null;
        // The validator is disposed after the warnings and errors that use it.
        _canStartCopyValidator?.Dispose();
        _canStartCopyValidator = null;
        FeesViewModel?.Dispose();
        FeesViewModel = null;
        // Unsubscribed before disposal, so a last Invalidated cannot reach this view model.
        if (_minInvestmentValueSource is not null)
        {
            _minInvestmentValueSource.Invalidated -= OnMinInvestmentChanged;
            _minInvestmentValueSource.Dispose();
            _minInvestmentValueSource = null;
        }
        // Every child is set to null after disposal, so a replacement followed by Dispose never
        // disposes anything twice.
        StrategyProviderTitleViewModel?.Dispose();
        StrategyProviderTitleViewModel = null;
    }

    public override void Dispose()
    {
        // Cancelled first, so a pending funds request stops before the parts it would notify are
        // torn down.
        _cancellationToken.Cancel();
        AccountSelectorViewModel.SelectedAccountChanged -= OnSelectedAccountChanged;
        _amountValueSource.Invalidated -= OnAmountChanged;
        // Null when InitializeAsync returned early.
        if (_strategyProviderProvider is not null)
        {
            _strategyProviderProvider.ItemReplaced -= OnStrategyProviderReplaced;
            _strategyProviderProvider.Dispose();
        }
        StartCopyingCommand.Dispose();
        ShowEulaCommand.Dispose();
        ShowAmountInfoCommand.Dispose();
        // Strategy children go before the selector and context they were built from.
        DisposeStrategyViewModels();
        AccountSelectorViewModel.Dispose();
        _strategyContext.Dispose();
        _filter.Dispose();
        // The repository goes last among the owned parts, after the filter that reads it.
        _parentAccountsPlantsRepository.Dispose();
        base.Dispose();
    }
}
