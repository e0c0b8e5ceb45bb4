/*
 * Declares a position that merges several source positions into one set of figures and has its own
 * lifecycle. Members are added in batches, removed either deferred in a batch or one at a time,
 * and checked with Contains. The membership events and BecameEmpty pass the aggregate itself, so
 * one handler can serve many aggregates. It is IDisposable, so its owner must dispose it.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Sizes;
using Mobile.Domain.Trade;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Trading.Positions.Aggregation
{
    public interface IAggregatedPosition : IDisposable
    {
        event Action Updated;
        event Action Recalculated;
        event Action<IAggregatedPosition, IEnumerable<IPosition>> SourcePositionsAdded;
        event Action<IAggregatedPosition, IEnumerable<IPosition>> SourcePositionsRemoved;
        event Action<IAggregatedPosition> BecameEmpty;
        ISymbol Symbol { get; }
        TradeSide TradeSide { get; }
        /// <summary>
        /// Quantity, Volume and Size are three separate values; EntryPrice, Pips, NetProfit and
        /// EstimatedClosePrice are nullable, while GrossProfit and UsedMargin are not.
        /// </summary>
        decimal Quantity { get; }
        decimal Volume { get; }
        Size Size { get; }
        decimal Swap { get; }
        Commissions Commissions { get; }
        decimal? EntryPrice { get; }
        decimal? Pips { get; }
        ProfitSign GrossProfitSign { get; }
        ProfitSign NetProfitSign { get; }
        TrendDirection EstimatedClosePriceDirection { get; }
        DateTime OpenTime { get; }
        IRepositoryItems<IPosition> SourcePositions { get; }
        DateTime? LastUpdateDateTime { get; }
        decimal GrossProfit { get;}
        decimal? NetProfit { get;}
        decimal UsedMargin { get; }
        decimal? EstimatedClosePrice { get;}
        /// <summary>
        /// Add and DeferRemove take arrays, whereas RemoveImmediately takes a single position.
        /// </summary>
        void Add(IPosition[] positions);
        void DeferRemove(IPosition[] positions);
        void RemoveImmediately(IPosition position);
        bool Contains(IPosition position);
    }
}
