/*
 * Shared base for the demo and live default-currency detectors. DetectDefaultCurrency checks
 * readiness, reads the user's country and hands it to the subclass's GetDefaultCurrency. Both the
 * country provider and the by-country service are passed to the ReadyStatusWrapper base.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Account;
using Mobile.Domain.CId.Geo;
using Mobile.Domain.Repositories.Countries;

namespace Mobile.Infrastructure.Account
{
    public abstract class DefaultCurrencyDetectingServiceBase : ReadyStatusWrapper, IDefaultCurrencyDetectingService
    {
        private readonly IUserCountryProvider _userCountryProvider;
        protected readonly IDefaultCurrencyByCountryDetectingService DefaultCurrencyByCountryDetectingService;

        protected DefaultCurrencyDetectingServiceBase(IUserCountryProvider userCountryProvider,
            IDefaultCurrencyByCountryDetectingService defaultCurrencyByCountryDetectingService)
            : base(userCountryProvider, defaultCurrencyByCountryDetectingService)
        {
            _userCountryProvider = userCountryProvider;
            DefaultCurrencyByCountryDetectingService = defaultCurrencyByCountryDetectingService;
        }

        public string DetectDefaultCurrency()
        {
            // Calling before IsReady is true throws InvalidOperationException instead of returning
            // a currency.
            if (!IsReady)
            {
                throw new InvalidOperationException($"{nameof(DefaultCurrencyDetectingServiceBase)} is not Ready");
            }

            // The country may be null, and implementations must accept that.
            return GetDefaultCurrency(_userCountryProvider.Country);
        }

        /// <summary>
        /// Receives a possibly null country and returns the currency for the account kind the
        /// subclass serves.
        /// </summary>
        protected abstract string GetDefaultCurrency(ICountry? country);
    }
}
