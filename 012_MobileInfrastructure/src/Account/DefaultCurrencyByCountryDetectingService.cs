/*
 * Picks a default deposit currency for a country from the create-account GUI settings, with
 * separate demo and live sections. Both settings objects are passed to the ReadyStatusWrapper base
 * as well as stored.
 */
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Account;
using Mobile.Domain.GuiSettings;
using Mobile.Domain.Repositories.Countries;
using Core.GuiSettings.Model;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IDefaultCurrencyByCountryDetectingService))]
    public class DefaultCurrencyByCountryDetectingService : ReadyStatusWrapper, IDefaultCurrencyByCountryDetectingService
    {
        private readonly ICreateAccountGuiSettings<DemoDepositCurrenciesSettingsSection> _demoDepositCurrenciesSettings;
        private readonly ICreateAccountGuiSettings<LiveDepositCurrenciesSettingsSection> _liveDepositCurrenciesSettings;

        public DefaultCurrencyByCountryDetectingService(ICreateAccountGuiSettings<LiveDepositCurrenciesSettingsSection> liveDepositCurrenciesSettings,
            ICreateAccountGuiSettings<DemoDepositCurrenciesSettingsSection> demoDepositCurrenciesSettings)
            : base(liveDepositCurrenciesSettings, demoDepositCurrenciesSettings)
        {
            _liveDepositCurrenciesSettings = liveDepositCurrenciesSettings;
            _demoDepositCurrenciesSettings = demoDepositCurrenciesSettings;
        }

        /// <summary>
        /// Returns the section's DefaultDepositCurrency when there is no country. Otherwise it
        /// looks up the country's Alpha2 code in CurrencyPerCountryIsoRules, falling back to that
        /// default. For example, with rules mapping "DE" to "EUR", a country with Alpha2 "DE"
        /// yields "EUR", while one with "FR" yields the default. A missing section gives an empty
        /// default and an empty rule set.
        /// </summary>
        public string GetCurrencyForDemo(ICountry? country)
        {
            var defaultCurrency = _demoDepositCurrenciesSettings.Section?.DefaultDepositCurrency ?? string.Empty;

            if (country == null)
            {
                return defaultCurrency;
            }

            return (_demoDepositCurrenciesSettings.Section?.CurrencyPerCountryIsoRules ?? new Dictionary<string, string>())
                .GetItemOrDefault(country.Alpha2, defaultCurrency);
        }

        /// <summary>
        /// Same lookup as GetCurrencyForDemo, but read from the live deposit currency section.
        /// </summary>
        public string GetCurrencyForLive(ICountry? country)
        {
            var defaultCurrency = _liveDepositCurrenciesSettings.Section?.DefaultDepositCurrency ?? string.Empty;

            if (country == null)
            {
                return defaultCurrency;
            }

            return (_liveDepositCurrenciesSettings.Section?.CurrencyPerCountryIsoRules ?? new Dictionary<string, string>())
                .GetItemOrDefault(country.Alpha2, defaultCurrency);
        }
    }
}
