/*
 * Detects the default deposit currency for demo accounts. It plugs the demo lookup of the
 * by-country service into the shared detection base.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IDefaultCurrencyDetectingServiceForDemoAccount))]
    public class DefaultCurrencyDetectingServiceForDemoAccount : DefaultCurrencyDetectingServiceBase, IDefaultCurrencyDetectingServiceForDemoAccount
    {
        public DefaultCurrencyDetectingServiceForDemoAccount(IUserCountryProvider userCountryProvider,
            IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(userCountryProvider, defaultCurrencyByCountryDetectingService)
        {
        }

        /// <summary>
        /// A null country yields the demo section's DefaultDepositCurrency, or an empty string if
        /// the section is missing.
        /// </summary>
        protected override string GetDefaultCurrency(ICountry? country)
        {
            return DefaultCurrencyByCountryDetectingService.GetCurrencyForDemo(country);
        }
    }
}
