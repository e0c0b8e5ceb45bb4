/*
 * Lightweight closing deal carrying profit data through IDealProfit and INetProfitItem, plus
 * closed size, symbol, side, type, status, timestamps and its offsetting deals. Entry price,
 * balance, execution price and position impact are nullable, so consumers must handle them being
 * absent.
 */
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Deals
{
    public interface IClosingLightDeal : IDomainObjectWithId, IDealProfit, INetProfitItem
    {
        DateTime PositionOpenTime { get; }
        IClosingDealOffset[] Offsets { get; }
        long PositionId { get; }
        long OrderId { get; }
        Size ClosedSize { get; }
        ISymbol Symbol { get; }
        DealStatus DealStatus { get; }
        TradeSide TradeSide { get; }
        DealType DealType { get; }
        PositionImpact? PositionImpact { get; }
        DateTime ExecutionTimeUtc { get; }
        DateTime CreateTime { get; }
        decimal? EntryPrice { get; }
        decimal? Balance { get; }
        decimal? ExecutionPrice { get; }
        decimal BaseToUsdConversionRate { get; }
    }
}
