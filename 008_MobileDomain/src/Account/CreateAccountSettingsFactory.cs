/*
 * Builds settings for a new demo or live account. It takes account types and leverage from the
 * settings section for that environment, and deposit currencies from the allowed-currencies
 * repository. PrepareForCreationAsync refreshes that repository. The Create methods only read its
 * current lists, so the refresh should complete before they are called.
 */
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.GuiSettings;
using Core.GuiSettings.Model;
using Core.GuiSettings.Model.AccountCreation;
using Core.Tools.Extensions;

namespace Mobile.Domain.Account
{
    [Export(typeof(ICreateAccountSettingsFactory))]
    public class CreateAccountSettingsFactory : ReadyStatusWrapper, ICreateAccountSettingsFactory
    {
        private readonly ICreateAccountGuiSettings<BrokerOAuthSettingsSection> _brokerOAuthSettings;
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly ICreateAccountAllowedCurrenciesRepository _createAccountAllowedCurrenciesRepository;
        private readonly ICreateAccountGuiSettings<CreateDemoAccountSettingsSection> _demoAccountSettings;
        private readonly ICreateAccountGuiSettings<CreateLiveAccountSettingsSection> _liveAccountSettings;

        /// <summary>
        /// Readiness of this factory is combined over the demo, live and broker OAuth settings and
        /// the currencies repository; the build configuration is not part of it.
        /// </summary>
        public CreateAccountSettingsFactory(
            ICreateAccountGuiSettings<CreateDemoAccountSettingsSection> demoAccountSettings,
            ICreateAccountGuiSettings<CreateLiveAccountSettingsSection> liveAccountSettings,
            ICreateAccountGuiSettings<BrokerOAuthSettingsSection> brokerOAuthSettings,
            IBuildConfiguration buildConfiguration,
            ICreateAccountAllowedCurrenciesRepository createAccountAllowedCurrenciesRepository) : base(demoAccountSettings, liveAccountSettings, brokerOAuthSettings, createAccountAllowedCurrenciesRepository)
        {
            _demoAccountSettings = demoAccountSettings;
            _liveAccountSettings = liveAccountSettings;
            _brokerOAuthSettings = brokerOAuthSettings;
            _buildConfiguration = buildConfiguration;
            _createAccountAllowedCurrenciesRepository = createAccountAllowedCurrenciesRepository;
        }

        private BrokerOAuthSettingsSection BrokerOAuthSettings => _brokerOAuthSettings.Section;

        /// <summary>
        /// Adds nothing beyond the repository refresh; await it before the Create methods so the
        /// currency lists reflect the current settings.
        /// </summary>
        public Task PrepareForCreationAsync()
        {
            return _createAccountAllowedCurrenciesRepository.RefreshCurrencies();
        }

        public ICreateAccountSettings CreateDemoAccountSettings(string brokerName, string plantId)
        {
            var currencies = _createAccountAllowedCurrenciesRepository.DemoAllowedDepositCurrencies.NotNull();

            // With broker OAuth enabled, demo account types and default leverage come from the
            // OAuth section's in-app demo values instead of the demo section. The currencies are
            // the same in both cases.
            if (_buildConfiguration.IsBrokerOAuthEnabled)
                return new CreateAccountSettings(brokerName, plantId, BrokerOAuthSettings.InAppDemoAccountAllowedAccountTypes,
                    BrokerOAuthSettings.InAppDemoAccountDefaultLeverage, currencies);

            return new CreateAccountSettings(brokerName, plantId, _demoAccountSettings.Section.AllowedAccountTypes,
                _demoAccountSettings.Section.DefaultLeverage, currencies);
        }

        public ICreateAccountSettings CreateLiveAccountSettings(string brokerName, string plantId)
        {
            // Live settings ignore the broker OAuth flag and always use the live section.
            return new CreateAccountSettings(brokerName, plantId, _liveAccountSettings.Section.AllowedAccountTypes,
                _liveAccountSettings.Section.DefaultLeverage, _createAccountAllowedCurrenciesRepository.LiveAllowedDepositCurrencies.NotNull());
        }
    }
}
