/*
 * Turns a country into default account parameters. The currency comes from the currency detecting
 * service, and the limited-risk flag comes from a hook that subclasses can override.
 */
using Mobile.Domain.Account;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Server.Connection.CId.Authentication.AccountCreation
{
    public abstract class GeoIpAccountParametersFactoryBase : ReadyStatusWrapper
    {
        protected readonly IDefaultCurrencyByCountryDetectingService DefaultCurrencyByCountryDetectingService;

        protected GeoIpAccountParametersFactoryBase(IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(defaultCurrencyByCountryDetectingService)
        {
            DefaultCurrencyByCountryDetectingService = defaultCurrencyByCountryDetectingService;
        }

        public CreateDefaultLinkedAccountParams GetParamsByGeoIp(ICountry country)
        {
            // A null country gives a null ISO code through the null-conditional, and the base hook
            // returns false for it. The null country itself is still passed to GetCurrency.
            return new CreateDefaultLinkedAccountParams(GetCurrency(country), GetIsLimitedRisk(country?.Alpha2));
        }

        protected virtual string GetCurrency(ICountry country)
        {
            return DefaultCurrencyByCountryDetectingService.GetCurrencyForDemo(country);
        }

        protected virtual bool GetIsLimitedRisk(string countryIsoCode)
        {
            return false;
        }
    }
}
