/*
 * Builds ServerTradeStatisticItemViewModel instances, handing every one the same money formatter
 * and deposit digits source that the container gave this factory. Because the digits source is
 * shared, all created rows format deposit-currency values with whatever precision that source
 * holds when each value is read.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    [Export(typeof(IServerTradeStatisticItemViewModelFactory))]
    public sealed class ServerTradeStatisticItemViewModelFactory : IServerTradeStatisticItemViewModelFactory
    {
        private readonly IDepositAssetDigitsEagerValueSource _depositAssetDigitsEagerValueSource;
        private readonly IMoneyFormatter _moneyFormatter;

        public ServerTradeStatisticItemViewModelFactory(IMoneyFormatter moneyFormatter, IDepositAssetDigitsEagerValueSource depositAssetDigitsEagerValueSource)
        {
            _moneyFormatter = moneyFormatter;
            _depositAssetDigitsEagerValueSource = depositAssetDigitsEagerValueSource;
        }

        public IServerTradeStatisticItemViewModel Create(IServerTradeStatisticItem item)
        {
            return new ServerTradeStatisticItemViewModel(item, _moneyFormatter, _depositAssetDigitsEagerValueSource);
        }
    }
}
