/*
 * Live geo-IP parameters use the live currency lookup and mark accounts as limited-risk for
 * France.
 */
using System;
using Mobile.Domain.Account;
using Core.Container;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    [Export(typeof(IGeoIpLiveAccountParametersFactory))]
    public class GeoIpLiveAccountParametersFactory : GeoIpAccountParametersFactoryBase, IGeoIpLiveAccountParametersFactory
    {
        private const string FranceIsoCode = "FR";

        public GeoIpLiveAccountParametersFactory(IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(defaultCurrencyByCountryDetectingService)
        {
        }

        protected override string GetCurrency(ICountry country)
        {
            return DefaultCurrencyByCountryDetectingService.GetCurrencyForLive(country);
        }

        /// <summary>
        /// Comparison ignores case, so "fr" and "FR" both return true. A null code returns false.
        /// </summary>
        protected override bool GetIsLimitedRisk(string countryIsoCode) => string.Equals(countryIsoCode, FranceIsoCode, StringComparison.OrdinalIgnoreCase);
    }
}
