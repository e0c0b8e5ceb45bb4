/*
 * Live-account version of the create-account form. It keeps a one-line summary of the chosen
 * settings and, on create, passes those settings to the live trader account controller. The
 * summary is a calculated field that is refreshed when the currency changes and whenever the
 * advanced-settings view model reports a change. The constructor subscribes to that event and
 * Dispose unsubscribes. Creating an account logs an analytics event and then calls the controller
 * with the currency, leverage, arrangement type and swap-free flag, plus the broker and plant from
 * the base settings.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading.SafeFields;
using Mobile.Domain.Account;
using Mobile.Domain.Account.Events;
using Mobile.Domain.Analytic;
using Mobile.Domain.Connection;
using Mobile.Domain.Services;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.Progress;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.CreateAccount.Live
{
  [Export(InstanceKind.SingleInstance, typeof(ICreateLiveAccountFormViewModel), typeof(CreateLiveAccountFormViewModel))]
  public class CreateLiveAccountFormViewModel : CreateAccountFormViewModel, ICreateLiveAccountFormViewModel
  {
    private readonly IAmplitudeAnalyticsService _amplitudeAnalyticsService;
    private readonly ICreateLiveTraderAccountController _createLiveTraderAccountController;
    /// <summary>
    /// Backs Summary. RefreshSummary calls its Refresh, so FormatSummary runs again after currency
    /// or advanced-setting changes.
    /// </summary>
    private readonly ICalculatedField<string> _summaryField;
    private readonly ISymbolNameTranslatorService _symbolNameTranslatorService;

    /// <summary>
    /// The leverage-provider factory is called with the same properties storage that goes to the
    /// base, so the default leverage is read from that store.
    /// </summary>
    public CreateLiveAccountFormViewModel(ICreateAccountSettings createAccountSettings,
                                          ICreateLiveAccountPropertiesStorage createLiveAccountPropertiesStorage,
                                          ICreateLiveAccountMessages createLiveAccountMessages,
                                          IDefaultCurrencyDetectingServiceForLiveAccount defaultCurrencyDetectingServiceForLiveAccount,
                                          IConnectionManager connectionManager,
                                          IFullScreenProgressService fullScreenProgressService,
                                          IDialogService dialogService,
                                          ICreateLiveTraderAccountController createLiveTraderAccountController,
                                          INavigationService navigationService,
                                          IAccountCreatedEventSource accountCreatedEventSource,
                                          IAnalyticService analyticService,
                                          IAdvancedAccountSettingsViewModelFactory advancedAccountSettingsViewModelFactory,
                                          ICreateLiveAccountLeveragesValueSource leveragesValueSource,
                                          Func<ICreateLiveAccountPropertiesStorage, ICreateLiveAccountDefaultLeverageProvider> createLiveAccountDefaultLeverageProvider,
                                          ISymbolNameTranslatorService symbolNameTranslatorService,
                                          IValidationAdapterFactory validationAdapterFactory,
                                          IAmplitudeAnalyticsService amplitudeAnalyticsService)
                                          : base(createAccountSettings,
                                                 createLiveTraderAccountController,
                                                 createLiveAccountPropertiesStorage,
                                                 createLiveAccountMessages,
                                                 defaultCurrencyDetectingServiceForLiveAccount,
                                                 connectionManager,
                                                 fullScreenProgressService,
                                                 dialogService,
                                                 navigationService,
                                                 accountCreatedEventSource,
                                                 analyticService,
                                                 advancedAccountSettingsViewModelFactory,
                                                 leveragesValueSource,
                                                 createLiveAccountDefaultLeverageProvider(createLiveAccountPropertiesStorage),
                                                 validationAdapterFactory)
    {
      _createLiveTraderAccountController = createLiveTraderAccountController;
      _symbolNameTranslatorService = symbolNameTranslatorService;
      _amplitudeAnalyticsService = amplitudeAnalyticsService;
      // Created only after _symbolNameTranslatorService is assigned, because FormatSummary uses
      // it. nameof(Summary) ties the field to the Summary property notification.
      _summaryField = CalculatedFields.CreateCalculatedField(this, nameof(Summary), FormatSummary);

      // AdvancedAccountSettingsViewModel comes from the base constructor, so it exists here. Any
      // change to it rebuilds the summary until Dispose removes this handler.
      AdvancedAccountSettingsViewModel.ValueChanged += RefreshSummary;
    }

    public override string Summary => _summaryField.Value;

    private void RefreshSummary()
    {
      _summaryField.Refresh();
    }

    private string FormatSummary()
    {
      // A null currency gives an empty summary, and the advanced settings are not read at all.
      if (Currency == null)
        return string.Empty;

      var accountType = AdvancedAccountSettingsViewModel.SelectedAccountArrangementType.Value;
      var leverage = AdvancedAccountSettingsViewModel.Leverage.Value;

      var translatedCurrency = _symbolNameTranslatorService.Translate(Currency, true);

      // Example: arrangement type A, translated currency "EUR" and leverage 30 give "A, EUR,
      // 1:30".
      return $"{accountType}, {translatedCurrency}, 1:{leverage}";
    }

    protected override void OnCurrencyChanged(string latestValue)
    {
      // The base handling runs first, and the summary is rebuilt only after it.
      base.OnCurrencyChanged(latestValue);

      RefreshSummary();
    }

    protected override void OnCreateAccount()
    {
      // Logged before the controller call, so the event is recorded even if the call then throws.
      _amplitudeAnalyticsService.LogEvent("OpenLiveAccountButton");
            
      // The currency goes through NotNull first. The two false flags and GenericAccountCreation
      // are fixed for this form, and the broker name and plant id come from the base's _settings.
      _createLiveTraderAccountController.Create(Currency.NotNull(), 
                                                AdvancedAccountSettingsViewModel.Leverage.Value, 
                                                AdvancedAccountSettingsViewModel.SelectedAccountArrangementType.Value,
                                                AdvancedAccountSettingsViewModel.IsSwapFree,
                                                false,
                                                AccountCreationReason.GenericAccountCreation,
                                                _settings.BrokerName,
                                                _settings.PlantId,
                                                false);
    }

    public override void Dispose()
    {
      // Detached before base.Dispose, so the handler no longer rebuilds the summary once teardown
      // starts.
      AdvancedAccountSettingsViewModel.ValueChanged -= RefreshSummary;

      base.Dispose();
    }
  }
}
