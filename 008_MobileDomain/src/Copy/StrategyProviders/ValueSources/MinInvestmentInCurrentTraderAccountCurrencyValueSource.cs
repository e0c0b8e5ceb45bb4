/*
 * Keeps an asynchronously refreshed minimum investment for one strategy provider, in the currency
 * of the currently selected trading account. A new value is requested at construction and whenever
 * the provider raises Updated or the selected account changes. The base class runs
 * UpdateValueAsync through a singular async operation, and Dispose unhooks both events before base
 * disposal.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Copy.StrategyProviders.ValueSources
{
    public class MinInvestmentInCurrentTraderAccountCurrencyValueSource : AsynchronouslyUpdatedValueSource<decimal?>,
        IMinInvestmentInCurrentTraderAccountCurrencyValueSource
    {
        private readonly IMinInvestmentService _minInvestmentService;
        private readonly IStrategyProvider _strategyProvider;
        private readonly ISelectedAccountProvider _tradingAccountProvider;

        public MinInvestmentInCurrentTraderAccountCurrencyValueSource(
            IStrategyProvider strategyProvider,
            ISelectedAccountProvider tradingAccountProvider,
            IMinInvestmentService minInvestmentService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory) : base(singularAsyncOperationFactory)
        {
            _strategyProvider = strategyProvider;
            _minInvestmentService = minInvestmentService;
            _tradingAccountProvider = tradingAccountProvider;
            // Both handlers are removed only in Dispose; an undisposed instance stays subscribed
            // to the provider and the account selector.
            _strategyProvider.Updated += RequestUpdate;
            _tradingAccountProvider.SelectedAccountChanged += RequestUpdate;
            // Starts the first load at once, so a value is requested without waiting for an event.
            RequestUpdate();
        }

        /// <summary>
        /// With no selected account the value is null and the service is not called; otherwise the
        /// service computes it for that account and provider.
        /// </summary>
        protected override async Task<decimal?> UpdateValueAsync(IPublicCancellationToken cancellationToken) =>
            _tradingAccountProvider.SelectedAccount == null
                ? null
                : await _minInvestmentService.CalculateMinInvestment(_tradingAccountProvider.SelectedAccount,
                    _strategyProvider, cancellationToken);

        public override void Dispose()
        {
            _strategyProvider.Updated -= RequestUpdate;
            _tradingAccountProvider.SelectedAccountChanged -= RequestUpdate;
            base.Dispose();
        }
    }
}
