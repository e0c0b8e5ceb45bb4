/*
 * One deal from copy trading history: ids that link it to a position, status, symbol, side,
 * volumes with their USD conversion, execution data and channel. Through INetProfitItem it can
 * feed trade statistics, and ClosePositionDetail carries the closing figures.
 */
using System;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;
using Mobile.Domain.Trade.TradeStatistics;

namespace Mobile.Domain.Copy.StrategyProviders.History
{
    public interface ICopyDeal : INetProfitItem
    {
        long DealId { get; }
        long PositionId { get; }
        DealStatus DealStatus { get; }
        ICIdSymbolInfo Symbol { get; }
        TradeSide TradeSide { get; }
        decimal FilledVolume { get; }
        decimal LotSize { get; }
        decimal BaseToUsdConversionRate { get; }
        decimal FilledUsdVolume { get; }
        decimal ExecutionPrice { get; }
        string Channel { get; }
        ICopyClosePositionDetail ClosePositionDetail { get; }
        DateTime CreateTime { get; }
        /// <summary>
        /// Nullable here, unlike the non-nullable PositionOpenTime on ICopyClosePositionDetail, so
        /// readers of this property must handle a missing value.
        /// </summary>
        DateTime? PositionOpenTime { get; }
        DateTime ExecutionTime { get; }
    }
}
