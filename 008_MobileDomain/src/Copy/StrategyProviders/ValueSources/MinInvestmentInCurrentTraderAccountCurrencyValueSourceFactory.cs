/*
 * Singleton factory that builds one minimum investment value source per strategy provider and
 * account selector, handing each its shared min investment service and singular async operation
 * factory. Each Create call returns a new instance that subscribes to events and starts its first
 * load right away, so the caller owns it and disposes it to unhook those subscriptions.
 */
using Core.Container;
using Mobile.Domain.Async;
using Mobile.Domain.Copy.Conversions;
using Mobile.Domain.Copy.Followers.CopyingManagement.StartCopying.AccountSelector;

namespace Mobile.Domain.Copy.StrategyProviders.ValueSources
{
    [Export(InstanceKind.Singleton, new[] { typeof(IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory) })]
    public class MinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory : IMinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory
    {
        // Both dependencies are shared by every source this factory creates.
        private readonly IMinInvestmentService _minInvestmentService;
        private readonly ISingularAsyncOperationFactory _singularAsyncOperationFactory;

        public MinInvestmentInCurrentTraderAccountCurrencyValueSourceFactory(IMinInvestmentService minInvestmentService,
            ISingularAsyncOperationFactory singularAsyncOperationFactory)
        {
            _minInvestmentService = minInvestmentService;
            _singularAsyncOperationFactory = singularAsyncOperationFactory;
        }

        public IMinInvestmentInCurrentTraderAccountCurrencyValueSource Create(IStrategyProvider strategyProvider,
            ISelectedAccountProvider tradingAccountProvider) =>
            new MinInvestmentInCurrentTraderAccountCurrencyValueSource(strategyProvider, tradingAccountProvider, _minInvestmentService, _singularAsyncOperationFactory);
    }
}
