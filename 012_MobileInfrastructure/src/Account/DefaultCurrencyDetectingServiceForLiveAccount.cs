/*
 * Detects the default deposit currency for live accounts. It plugs the live lookup of the
 * by-country service into the shared detection base.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Account
{
    [Export(typeof(IDefaultCurrencyDetectingServiceForLiveAccount))]
    public class DefaultCurrencyDetectingServiceForLiveAccount : DefaultCurrencyDetectingServiceBase, IDefaultCurrencyDetectingServiceForLiveAccount
    {
        public DefaultCurrencyDetectingServiceForLiveAccount(IUserCountryProvider userCountryProvider,
            IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(userCountryProvider, defaultCurrencyByCountryDetectingService)
        {
        }

        /// <summary>
        /// A null country yields the live section's DefaultDepositCurrency, or an empty string if
        /// the section is missing.
        /// </summary>
        protected override string GetDefaultCurrency(ICountry? country)
        {
            return DefaultCurrencyByCountryDetectingService.GetCurrencyForLive(country);
        }
    }
}
