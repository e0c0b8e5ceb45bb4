/*
 * Wraps one IServerTradeStatisticItem in a view model that gives its values as text.
 */
using Core.Container;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticItemViewModelFactory
    {
        IServerTradeStatisticItemViewModel Create(IServerTradeStatisticItem item);
    }
}
