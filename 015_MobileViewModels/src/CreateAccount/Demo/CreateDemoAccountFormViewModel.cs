/*
 * Backs the demo account creation form. It keeps a deposit input model that is rebuilt for each
 * selected currency, and it looks up that currency's digit count in the asset repository. It also
 * shows a one-line summary of arrangement type, deposit and leverage. The summary is a calculated
 * field, refreshed when the deposit changes, when the advanced settings change or when a digit
 * lookup finishes. Validation errors from the deposit model feed into the form's errors, and those
 * errors gate the create command. On create, the form logs an analytics event and passes the
 * chosen values to the demo account controller.
 */
using System;
using Core.Container;
using Core.Tools;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Events;
using Mobile.Domain.Analytic;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;
using Mobile.Domain.Services;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Demo
{
    [Export(typeof(ICreateDemoAccountFormViewModel))]
    public class CreateDemoAccountFormViewModel : CreateAccountFormViewModel, ICreateDemoAccountFormViewModel
    {
        private readonly IAmplitudeAnalyticsService _amplitudeAnalyticsService;
        private readonly IAssetRepository _assetRepository;
        private readonly ICreateDemoTraderAccountController _createDemoTraderAccountController;
        /// <summary>
        /// Builds a deposit model for a currency code. It is called again on every currency change.
        /// </summary>
        private readonly Func<string, IDepositViewModel> _depositViewModelFactory;
        private readonly IMoneyFormatter _moneyFormatter;
        private readonly ICalculatedField<string> _summary;

        /// <summary>
        /// Null while the current currency's digits are unknown.
        /// </summary>
        private int? _currentCurrencyDigits;
        private IDepositViewModel _depositViewModel;

        public CreateDemoAccountFormViewModel(ICreateAccountSettings createDemoAccountSettings,
            ICreateDemoTraderAccountController createAccountController,
            ICreateDemoAccountPropertiesStorage createAccountDemoPropertiesStorage,
            ICreateDemoAccountMessages createDemoAccountMessages,
            IDefaultCurrencyDetectingServiceForDemoAccount defaultCurrencyDetectingServiceForDemoAccount,
            Func<string, IDepositViewModel> depositViewModelFactory,
            IConnectionManager connectionManager,
            IFullScreenProgressService fullScreenProgressService,
            IDialogService dialogService,
            IAccountCreatedEventSource accountCreatedEventSource,
            INavigationService navigationService,
            IAnalyticService analyticService,
            IAdvancedAccountSettingsViewModelFactory advancedAccountSettingsViewModelFactory,
            ICreateDemoAccountLeveragesValueSource leveragesValueSource,
            Func<ICreateDemoAccountPropertiesStorage, ICreateDemoAccountDefaultLeverageProvider> createDemoAccountDefaultLeverageProvider,
            IMoneyFormatter moneyFormatter,
            IValidationAdapterFactory validationAdapterFactory,
            IAmplitudeAnalyticsService amplitudeAnalyticsService,
            IAssetRepository assetRepository)
            : base(createDemoAccountSettings,
                createAccountController,
                createAccountDemoPropertiesStorage,
                createDemoAccountMessages,
                defaultCurrencyDetectingServiceForDemoAccount,
                connectionManager,
                fullScreenProgressService,
                dialogService,
                navigationService,
                accountCreatedEventSource,
                analyticService,
                advancedAccountSettingsViewModelFactory,
                leveragesValueSource,
                createDemoAccountDefaultLeverageProvider(createAccountDemoPropertiesStorage),
                validationAdapterFactory)
        {
            _depositViewModelFactory = depositViewModelFactory;
            _moneyFormatter = moneyFormatter;
            _amplitudeAnalyticsService = amplitudeAnalyticsService;
            _createDemoTraderAccountController = createAccountController;
            _assetRepository = assetRepository;

            _summary = this.CreateCalculatedField(nameof(Summary), FormatSummary);
            // The deposit model is built before the digit lookup, so that a successful lookup can
            // set its minimum value.
            RecreateDepositViewModel();

            UpdateCurrencyDigits(Currency);
            // If the repository was not ready, the lookup above was skipped; this handler retries
            // it once the repository is ready.
            _assetRepository.Ready += OnAssetRepositoryReady;

            // Leverage and arrangement type appear in the summary, so changes to them refresh it.
            AdvancedAccountSettingsViewModel.ValueChanged += RefreshSummary;
        }



        /// <summary>
        /// Falls back to 2 decimal places until the asset lookup supplies the real count.
        /// </summary>
        public int CurrencyDigits => _currentCurrencyDigits ?? 2;

        public override string Summary => _summary.Value;

        public IDepositViewModel DepositViewModel
        {
            get { return _depositViewModel; }
            private set
            {
                if (_depositViewModel == value)
                {
                    return;
                }

                _depositViewModel = value;
                RaisePropertyChanged(nameof(DepositViewModel));
            }
        }

        protected override void OnErrorsChanged()
        {
            base.OnErrorsChanged();
            // CanCreateAccount depends on HasErrors, so the command is re-evaluated whenever the
            // validation errors change.
            CreateAccountCommand.RaiseCanExecuteChanged();
        }

        private void RefreshSummary()
        {
            _summary.Refresh();
        }

        private string FormatSummary()
        {
            if (DepositViewModel == null)
            {
                // With no deposit model (no currency selected yet), the summary is empty.
                return string.Empty;
            }

            var depositValue = DepositViewModel.Value;
            var formattedDepositValue = _moneyFormatter.FormatWithPrecisionAndPrefixAsSign(depositValue, Currency, CurrencyDigits);
            var accountArrangementType = AdvancedAccountSettingsViewModel.SelectedAccountArrangementType.Value;
            var selectedLeverage = AdvancedAccountSettingsViewModel.Leverage.Value;

            // Produces "<arrangement>, <deposit>, 1:<leverage>", so a leverage of 100 ends the
            // text with "1:100". The deposit is formatted with CurrencyDigits places and a sign
            // prefix.
            return $"{accountArrangementType}, {formattedDepositValue}, 1:{selectedLeverage}";
        }

        protected override void OnCreateAccount()
        {
            // The event is logged first. The controller then receives the selected values, the
            // main-button reason, and the broker name and plant id from _settings.
            _amplitudeAnalyticsService.LogEvent("OpenDemoAccountButton");
            _createDemoTraderAccountController.Create(
                DepositViewModel.Value,
                Currency.NotNull(),
                AdvancedAccountSettingsViewModel.Leverage.Value,
                AdvancedAccountSettingsViewModel.SelectedAccountArrangementType.Value,
                AdvancedAccountSettingsViewModel.IsSwapFree,
                AccountCreationReason.RegularOnMainButtonPressed,
                _settings.BrokerName,
                _settings.PlantId);
        }

        protected override bool CanCreateAccount()
        {
            // Creation needs both an error-free form and the base conditions.
            return !HasErrors && base.CanCreateAccount();
        }

        protected override void OnCurrencyChanged(string latestValue)
        {
            base.OnCurrencyChanged(latestValue);

            // The order matters here: the new deposit model must exist before the digit lookup
            // runs, or its MinValue is not set.
            RecreateDepositViewModel();
            UpdateCurrencyDigits(latestValue);
        }


        private void UpdateCurrencyDigits(string currency)
        {
            // The count is reset first, so a skipped or unsuccessful lookup leaves the default of
            // 2 digits rather than the previous currency's count.
            _currentCurrencyDigits = null;

            if (currency == null || !_assetRepository.IsReady)
            {
                return;
            }

            // The result is applied in the callbacks once the lookup finishes.
            _assetRepository.GetAssetByNameAsync(currency).OnSuccess(result =>
            {
                if (result.Asset != null)
                {
                    _currentCurrencyDigits = result.Asset.Info.Digits;
                    if (DepositViewModel != null)
                    {
                        // The minimum deposit is one unit in the last digit: 2 digits gives 10^-2
                        // = 0.01, and 0 digits gives 1.
                        DepositViewModel.MinValue = (decimal)Math.Pow(10, -_currentCurrencyDigits.Value);
                    }
                }
            }).OnCompleted(_ =>
            {
                // The summary is refreshed once the lookup finishes, whether or not an asset was
                // found.
                RefreshSummary();
            });
        }

        /// <summary>
        /// Retries the lookup that UpdateCurrencyDigits skipped while the repository was not ready.
        /// </summary>
        private void OnAssetRepositoryReady()
        {
            UpdateCurrencyDigits(Currency);
        }

        private void RecreateDepositViewModel()
        {
            // Carries the entered amount over to the model for the new currency. The very first
            // model keeps the factory's initial value.
            var previousDepositValue = 0m;

            var previousDepositViewModel = DepositViewModel;
            if (DepositViewModel != null)
            {
                previousDepositValue = DepositViewModel.Value;

                // The old model is detached from the summary and from validation before disposal,
                // so it stops feeding this form.
                DepositViewModel.ValueChanged -= RefreshSummary;
                RemoveChildrenFromValidation(DepositViewModel);

                DepositViewModel.Dispose();
            }

            // Without a currency, no new deposit model is created.
            if (Currency == null)
            {
                return;
            }

            DepositViewModel = _depositViewModelFactory(Currency);

            DepositViewModel.ValueChanged += RefreshSummary;
            AddChildrenForValidation(DepositViewModel);

            if (previousDepositViewModel != null)
            {
                DepositViewModel.Value = previousDepositValue;
            }
        }

        public override void Dispose()
        {
            // Releases the deposit model and unsubscribes from the repository and advanced
            // settings events before the base cleanup.
            if (DepositViewModel != null)
            {
                DepositViewModel.Dispose();
                DepositViewModel.ValueChanged -= RefreshSummary;
            }

            _assetRepository.Ready -= OnAssetRepositoryReady;

            AdvancedAccountSettingsViewModel.ValueChanged -= RefreshSummary;

            base.Dispose();
        }
    }
}
