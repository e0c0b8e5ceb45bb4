/*
 * Full deal model: requested, filled, opening and closed sizes and volumes, profit and commission
 * values, conversion rates, equity bounds, channels and close details. Unlike IClosingLightDeal,
 * ExecutionPrice is a nullable Quote rather than a decimal.
 */
using Core.Tools.System;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.PriceSnapshot;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trade.TradeStatistics;
using Mobile.Domain.Traders;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Deals
{
    public interface IDeal : IDomainObjectWithId, IDealProfit
    {
        DateTime? PositionOpenTime { get; }
        Size FilledSize { get; }
        Size OpeningSize { get; }
        Size RequestedSize { get; }
        long PositionId { get; }
        long OrderId { get; }
        decimal RequestedVolume { get; }
        decimal FilledVolume { get; }
        decimal ClosedVolume { get; }
        decimal? Stake { get; }
        Size ClosedSize { get; }
        decimal NetProfit { get; }
        string Label { get; }
        string Comment { get; }
        string Channel { get; }
        IReadOnlyCollection<AdditionalChannel> AdditionalChannels { get; }
        ISymbol Symbol { get; }
        DealStatus DealStatus { get; }
        TradeSide TradeSide { get; }
        DealType DealType { get; }
        PositionImpact? PositionImpact { get; }
        DateTime ExecutionTimeUtc { get; }
        DateTime CreateTime { get; }
        decimal? SpotRate { get; }
        Quote? ExecutionPrice { get; }
        decimal? EntryPrice { get; }
        decimal BaseToUsdConversionRate { get; }
        Trade.Commissions UnrealizedCommission { get; }
        decimal QuoteToDepositConversionRate { get; }
        decimal? Balance { get; }
        /// <summary>
        /// ClosingTradeSide is nullable, unlike OpeningTradeSide, so code reading the closing side
        /// must handle null.
        /// </summary>
        TradeSide OpeningTradeSide { get; }
        TradeSide? ClosingTradeSide { get; }
        decimal? MinEquity { get; }
        decimal? MaxEquity { get; }
        decimal FilledUsdVolume { get; }
        decimal ClosedUsdVolume { get; }
        ILightClosePositionDetails ClosePositionDetails { get; }
        bool? IsMirroringCommissionInner { get; }
        decimal LotSize { get; }
        decimal? MarginRate { get; }
        IDepthSnapshot DepthSnapshot { get; }
        /// <summary>
        /// The snapshot id is nullable, so a deal may carry no id to fetch a depth snapshot with.
        /// </summary>
        long? DepthSnapshotId { get; }
        event Action DepthSnapshotReceived;
        /// <summary>
        /// IDepthSnapshotService takes a new deal to fill this in; DepthSnapshotReceived is the
        /// event listeners use to learn that a snapshot was stored.
        /// </summary>
        void UpdateDepthSnapshot(IDepthSnapshot depthSnapshot);
    }
}
