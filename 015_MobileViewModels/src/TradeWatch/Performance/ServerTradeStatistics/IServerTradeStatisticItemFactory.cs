/*
 * Creates a statistic item from its raw parts; @long and @short are written that way because long
 * and short are C# keywords.
 */
using Core.Container;
using Mobile.Domain.TradeStatistics;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticItemFactory
    {
        IServerTradeStatisticItem Create(string name, decimal? all, decimal? @long, decimal? @short, TradeStatisticItemType type, string toolTip);
    }
}
