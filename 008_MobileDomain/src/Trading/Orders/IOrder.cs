/*
 * Declares the read side of one trading order, plus two change events and two mutators. Stop loss
 * and LanmeTor appear in both pips and price form, and nullable types mark values that can be
 * absent. Callers hold an IOrder, read its properties and subscribe to Updated and Recalculated.
 * Neither event carries arguments, so a handler has to keep its own reference to the order.
 */
using System;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Legacy;
using Mobile.Domain.Protection;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Protection;

namespace Mobile.Domain.Trading.Orders
{
    public interface IOrder : IDomainObjectWithId, IHasUtcLastUpdateTime
    {
        string TypeString { get; }
        decimal? Distance { get; }
        TradeCommand TradeCommand { get; }
        string Comment { get; }
        decimal? SlippageInPips { get; }
        bool IsPending { get; }
        ISymbol Symbol { get; }
        OrderStatus Status { get; }
        string Label { get; }
        /// <summary>
        /// Three sizes are kept apart: the size submitted, the size currently working and the size
        /// executed.
        /// </summary>
        Size SubmittedSize { get; }
        Size CurrentSize { get; }
        Size ExecutedSize { get; }
        decimal EntryPrice { get; }
        TradeSide TradeSide { get; }
        decimal? ExecutionPrice { get; }
        DateTime OpenTime { get; }
        DateTime? CloseTime { get; }
        OrderTimeInForce TimeInForce { get; }
        OrderType OrderType { get; }
        DateTime? ExpireDate { get; }
        /// <summary>
        /// StopLoss and LanmeTor each come in a pips form and a price form, and every one of the
        /// four is nullable.
        /// </summary>
        decimal? StopLossInPips { get; }
        decimal? LanmeTorInPips { get; }
        decimal? LanmeTor { get; }
        decimal? StopLoss { get; }
        ProtectionMode? ProtectionPriceMode { get; }
        bool IsStopLossTrailing { get; }
        long? PositionId { get; }
        string SymbolName { get; }
        OrderTriggerMethod? StopTriggerMethod { get; }
        OrderTriggerMethod? StopLossTriggerMethod { get; }
        bool IsGuaranteedStopLoss { get; }
        bool IsClosingOrder { get; }
        event Action Recalculated;
        event Action Updated;
        /// <summary>
        /// UpdateFrom takes another IOrder as its source, while RecalculateValues takes no input at
        /// all.
        /// </summary>
        void UpdateFrom(IOrder other);
        void RecalculateValues();
    }
}
