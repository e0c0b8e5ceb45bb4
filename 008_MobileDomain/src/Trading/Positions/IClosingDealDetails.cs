/*
 * Describes the deal that closed a position: its id, three timestamps, entry and execution prices,
 * side, commissions, closed volume and symbol. NetProfit always has a value. Balance,
 * ExecutionPrice and the minimum and maximum equity are nullable, so readers must handle their
 * absence.
 */
using System;
using Mobile.Domain.Trade;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;
using Mobile.Domain.Sizes;

namespace Mobile.Domain.Trading.Positions
{
    public interface IClosingDealDetails
    {
        long DealId { get; }
        DateTime DealCreateTime { get; }
        DateTime EntryTime { get; }
        decimal EntryPrice { get; }
        DateTime ExecutionTime { get; }
        TradeSide TradeSide { get; }
        Commissions Commissions { get; }
        decimal NetProfit { get; }
        decimal? Balance { get; }
        Size ClosedVolume { get; }
        ISymbol Symbol { get; }
        decimal? ExecutionPrice { get; }
        decimal? MinEquity { get; }
        decimal? MaxEquity { get; }
    }
}
