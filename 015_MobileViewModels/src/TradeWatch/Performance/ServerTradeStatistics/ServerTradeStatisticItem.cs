/*
 * Immutable row for one server trade statistic. It holds a display name, values for all, long and
 * short trades (each may be null), a value type that selects the formatting in
 * ServerTradeStatisticItemViewModel, and a tooltip text.
 */
using Mobile.Domain.TradeStatistics;

namespace Mobile.ViewModels.TradeWatch.Performance.ServerTradeStatistics
{
    public class ServerTradeStatisticItem : IServerTradeStatisticItem
    {
        public ServerTradeStatisticItem(string name, decimal? all, decimal? @long, decimal? @short, TradeStatisticItemType type, string toolTip)
        {
            Name = name;
            All = all;
            Long = @long;
            Short = @short;
            Type = type;
            ToolTip = toolTip;
        }

        public string Name { get; }

        public decimal? All { get; }

        public decimal? Long { get; }

        public decimal? Short { get; }

        public TradeStatisticItemType Type { get; }

        public string ToolTip { get; }
    }
}
