/*
 * Works out a strategy's minimum investment in the follower account's currency. The USD floor is
 * 100, and rates come from IConversionRateService. One overload loads the trader account through a
 * provider made per follower and disposes that provider. The other picks one of two formulas,
 * depending on whether the strategy states its minimum in USD or in its own currency. Any missing
 * rate or detail gives null.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Copy.StrategyProviders;

namespace Mobile.Infrastructure.Copy.Conversions {
    [Export(typeof(IMinInvestmentService))]
    public class MinInvestmentService : IMinInvestmentService {
        
        /// <summary>
        /// A USD floor that both formulas convert into the account currency and compare against.
        /// </summary>
        private const decimal MinInvestmentInUsd = 100.0m;

        private readonly IConversionRateService _conversionRateService;
        private readonly Func<IFollower, IFollowerAccountProvider> _followerAccountProviderFactory;

        public MinInvestmentService(IConversionRateService conversionRateService, Func<IFollower, IFollowerAccountProvider> followerAccountProviderFactory) {
            _conversionRateService = conversionRateService;
            _followerAccountProviderFactory = followerAccountProviderFactory;
        }

        public async Task<decimal?> CalculateMinInvestment(IFollower follower, IPublicCancellationToken cancellationToken) {
            
            // The provider is created per call and disposed in the finally block if it implements
            // IDisposable, also when loading fails or is cancelled.
            var accountProvider = _followerAccountProviderFactory(follower);

            try {
                var traderAccount   = await accountProvider.GetAsync(cancellationToken);
                var strategyProvider = follower.StrategyProvider;
                
                return await CalculateMinInvestment(traderAccount, strategyProvider, cancellationToken);
            }
            finally {
                (accountProvider as IDisposable)?.Dispose();
            }
        }

        public async Task<decimal?> CalculateMinInvestment(ICIdTraderAccount traderAccount, IStrategyProvider strategyProvider, IPublicCancellationToken cancellationToken) {

            // A closed strategy or one without details has no minimum, which gives null.
            if (strategyProvider.Status == StrategyProviderStatus.Closed || strategyProvider.Details == null) {
                return null;
            }

            var minInvestmentInUsd              = strategyProvider.Details.MinInvestmentInUsd;
            var minInvestmentInAccountCurrency  = strategyProvider.Details.MinInvestment;

            // Used only when no USD minimum exists. If both values are set, the USD branch below
            // is taken instead.
            if (minInvestmentInUsd == null && minInvestmentInAccountCurrency != null) {
                // Есть minInvestment в валюте стратегии.
                
                var getConversionRateTask = _conversionRateService.LoadConversionRateAsync(
                        from: strategyProvider.ToConversionRateDepositInfo(),
                        to: traderAccount.ToConversionRateDepositInfo(),
                        cancellationToken);

                var conversionRateAsync = getConversionRateTask;
                var conversionRate = await conversionRateAsync;

                if (conversionRate == null) {
                    return null;
                }
                
                var getMinInvestmentInUsd = _conversionRateService.LoadConversionRateToUsdAsync(
                    to: traderAccount.ToConversionRateDepositInfo(),
                    cancellationToken);

                var usdRateAsync = getMinInvestmentInUsd;
                var usdRate = await usdRateAsync;

                if (usdRate == null) {
                    return null;
                }

                // For example, a minimum of 500 in strategy currency at a rate of 0.85 gives 425.
                // The floor of 100 at a USD rate of 0.79 gives 79, so the result is 425.
                return Math.Max(conversionRate.Value * minInvestmentInAccountCurrency.Value,
                    MinInvestmentInUsd * usdRate.Value);
            }

            // The stated USD minimum is raised to the 100 floor before conversion. For example, 50
            // becomes 100, and with a USD rate of 0.79 the result is 79.
            if (minInvestmentInUsd != null) {
                var getMinInvestmentInUsd = _conversionRateService.LoadConversionRateToUsdAsync(
                    to: traderAccount.ToConversionRateDepositInfo(),
                    cancellationToken);
                
                var usdRateAsync = getMinInvestmentInUsd;
                var usdRate = await usdRateAsync;

                if (usdRate == null) {
                    return null;
                }
                
                return Math.Max(MinInvestmentInUsd, minInvestmentInUsd.Value) * usdRate.Value;
            }

            // With neither minimum present, no value can be derived.
            return null;
        }
    }
}
