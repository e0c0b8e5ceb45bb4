using System.Collections.Generic;
using System.Linq;
using Core.Binding.Core;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Events;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount
{
    /// <summary>
    /// Common part of the demo and live account forms: the deposit currency, the advanced settings
    /// (leverage, arrangement type, swap free) and the create command. Subclasses start the creation
    /// through their own controller in OnCreateAccount; this class follows the controller's events:
    /// it shows the loader while the account is created, reports a failure in a message box, and
    /// after a success announces the new account and logs in to it.
    /// </summary>
    public abstract class CreateAccountFormViewModel : ViewModelWithPropagatedValidation, ICreateAccountFormViewModel
    {
        protected readonly ICreateAccountSettings _settings;

        private readonly IAccountCreatedEventSource _accountCreatedEventSource;
        private readonly IAnalyticService _analyticService;
        private readonly IConnectionManager _connectionManager;
        private readonly ICreateAccountController _createAccountController;
        private readonly IDefaultCurrencyDetectingService _defaultCurrencyDetectingService;
        private readonly IDialogService _dialogService;
        private readonly IFullScreenProgressService _fullScreenProgressService;
        private readonly ICreateAccountMessages _messages;
        private readonly ICreateAccountPropertiesStorage _propertiesStorage;

        private string? _currency;
        private bool _isCreating;
        private IProgressItem? _progressItem;

        protected CreateAccountFormViewModel(ICreateAccountSettings settings,
            ICreateAccountController createAccountController,
            ICreateAccountPropertiesStorage propertiesStorage,
            ICreateAccountMessages messages,
            IDefaultCurrencyDetectingService defaultCurrencyDetectingService,
            IConnectionManager connectionManager,
            IFullScreenProgressService fullScreenProgressService,
            IDialogService dialogService,
            INavigationService navigationService,
            IAccountCreatedEventSource accountCreatedEventSource,
            IAnalyticService analyticService,
            IAdvancedAccountSettingsViewModelFactory advancedAccountSettingsViewModelFactory,
            IValueSource<int[]> leveragesValueSource,
            ICreateAccountDefaultLeverageProvider defaultLeverageProvider,
            IValidationAdapterFactory validationAdapterFactory)
            : base(validationAdapterFactory)
        {
            _settings = settings;
            _createAccountController = createAccountController;
            _propertiesStorage = propertiesStorage;
            _messages = messages;
            _defaultCurrencyDetectingService = defaultCurrencyDetectingService;
            _connectionManager = connectionManager;
            _fullScreenProgressService = fullScreenProgressService;
            _dialogService = dialogService;
            NavigationService = navigationService;
            _accountCreatedEventSource = accountCreatedEventSource;
            _analyticService = analyticService;

            Currencies = settings.DepositCurrencies ?? new string[0];
            AdvancedAccountSettingsViewModel = advancedAccountSettingsViewModelFactory.Create(settings, leveragesValueSource, defaultLeverageProvider, propertiesStorage);
            CreateAccountCommand = new MobileRelayCommand(CreateAccount, CanCreateAccount);

            // Set through the field: subclasses are not constructed yet, so OnCurrencyChanged must
            // not run here. They read Currency after this constructor.
            _currency = GetInitialCurrency();
            if (_currency == null)
            {
                _defaultCurrencyDetectingService.IsReadyChanged += OnDefaultCurrencyDetectingServiceIsReadyChanged;
            }

            _createAccountController.Started += OnCreateAccountStarted;
            _createAccountController.Failed += OnCreateAccountFailed;
            _createAccountController.Succeeded += OnCreateAccountSucceeded;
            AdvancedAccountSettingsViewModel.ValueChanged += RaiseCreateAccountCanExecuteChanged;
            _connectionManager.CId.LoggedIn += OnCIdLoggedIn;
            _connectionManager.CId.SignedOut += RaiseCreateAccountCanExecuteChanged;
        }

        protected INavigationService NavigationService { get; }

        public IMobileCommand CreateAccountCommand { get; }

        public IEnumerable<string> Currencies { get; }

        public string? Currency
        {
            get => _currency;
            set
            {
                if (_currency == value)
                {
                    return;
                }

                _currency = value;
                _propertiesStorage.Currency = value;
                RaisePropertyChanged(nameof(Currency));
                OnCurrencyChanged(value);
            }
        }

        public IAdvancedAccountSettingsViewModel AdvancedAccountSettingsViewModel { get; }

        public abstract string Summary { get; }

        /// <summary>
        /// Starts the creation through the subclass's controller with the values of the form.
        /// </summary>
        protected abstract void OnCreateAccount();

        protected virtual void OnCurrencyChanged(string latestValue)
        {
            CreateAccountCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A currency, a leverage and an arrangement type must be chosen, the user must be logged in
        /// to cTrader ID, and no creation may be running.
        /// </summary>
        protected virtual bool CanCreateAccount()
        {
            return !_isCreating
                   && Currency != null
                   && AdvancedAccountSettingsViewModel.Leverage != null
                   && AdvancedAccountSettingsViewModel.SelectedAccountArrangementType != null
                   && _connectionManager.CId.LoggedInUser != null;
        }

        /// <summary>
        /// The stored currency wins when the broker still accepts it; otherwise the detected default
        /// currency, once the detecting service is ready. Null while neither is known.
        /// </summary>
        private string? GetInitialCurrency()
        {
            var storedCurrency = _propertiesStorage.Currency;
            if (storedCurrency != null && Currencies.Contains(storedCurrency))
            {
                return storedCurrency;
            }

            if (!_defaultCurrencyDetectingService.IsReady)
            {
                return null;
            }

            var detectedCurrency = _defaultCurrencyDetectingService.DetectDefaultCurrency();
            return detectedCurrency != null && Currencies.Contains(detectedCurrency)
                ? detectedCurrency
                : Currencies.FirstOrDefault();
        }

        private void OnDefaultCurrencyDetectingServiceIsReadyChanged()
        {
            if (!_defaultCurrencyDetectingService.IsReady)
            {
                return;
            }

            _defaultCurrencyDetectingService.IsReadyChanged -= OnDefaultCurrencyDetectingServiceIsReadyChanged;

            // The user may have chosen a currency meanwhile; that choice is kept.
            if (Currency == null)
            {
                Currency = GetInitialCurrency();
            }
        }

        private void CreateAccount()
        {
            if (!CanCreateAccount())
            {
                return;
            }

            OnCreateAccount();
        }

        private void OnCreateAccountStarted()
        {
            _isCreating = true;
            StopProgress();
            _progressItem = _fullScreenProgressService.DisplayLoader();
            RaiseCreateAccountCanExecuteChanged();
        }

        private void OnCreateAccountFailed(CreateAccountError error)
        {
            _isCreating = false;
            StopProgress();
            RaiseCreateAccountCanExecuteChanged();

            _dialogService.ShowMessageBoxAsync(MobileStrings.Error, _messages.CanNotCreateAccount, MobileStrings.OK);
        }

        /// <summary>
        /// The new account is announced first, then the app logs in to it as when the user picks an
        /// account in the account selector.
        /// </summary>
        private void OnCreateAccountSucceeded(AccountCreatedArgs args)
        {
            _isCreating = false;
            StopProgress();
            RaiseCreateAccountCanExecuteChanged();

            _accountCreatedEventSource.Raise(new AccountCreatedEventArgs(args.TraderAccount, args.Reason));

            var account = args.TraderAccount;
            _connectionManager.LoginToServerWithExistingAccount(account)
                .OnSuccess(result =>
                {
                    if (result.Succeed)
                    {
                        _analyticService.Track(new MobileAccountSwitchedAnalyticEvent(account.TraderId, account.Environment));
                    }
                });
        }

        private void OnCIdLoggedIn(CIdLoggedInEventArgs args)
        {
            RaiseCreateAccountCanExecuteChanged();
        }

        private void RaiseCreateAccountCanExecuteChanged()
        {
            CreateAccountCommand.RaiseCanExecuteChanged();
        }

        private void StopProgress()
        {
            _progressItem?.Stop();
            _progressItem = null;
        }

        public override void Dispose()
        {
            _createAccountController.Started -= OnCreateAccountStarted;
            _createAccountController.Failed -= OnCreateAccountFailed;
            _createAccountController.Succeeded -= OnCreateAccountSucceeded;
            _defaultCurrencyDetectingService.IsReadyChanged -= OnDefaultCurrencyDetectingServiceIsReadyChanged;
            AdvancedAccountSettingsViewModel.ValueChanged -= RaiseCreateAccountCanExecuteChanged;
            _connectionManager.CId.LoggedIn -= OnCIdLoggedIn;
            _connectionManager.CId.SignedOut -= RaiseCreateAccountCanExecuteChanged;

            // A creation still running for a closed form is cancelled, and its loader removed.
            if (_isCreating)
            {
                _createAccountController.Cancel();
            }

            StopProgress();
            AdvancedAccountSettingsViewModel.Dispose();
            CreateAccountCommand.Dispose();

            base.Dispose();
        }
    }
}
