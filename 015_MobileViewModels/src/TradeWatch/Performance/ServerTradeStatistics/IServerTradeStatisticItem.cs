/*
 * One server trade statistic: a name, a tooltip, a type, and nullable decimal values for all, long
 * and short.
 */
using Mobile.Domain.TradeStatistics;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public interface IServerTradeStatisticItem
    {
        string Name { get; }
        decimal? All { get; }
        decimal? Long { get; }
        decimal? Short { get; }
        TradeStatisticItemType Type { get; }
        string ToolTip { get; }
    }
}
