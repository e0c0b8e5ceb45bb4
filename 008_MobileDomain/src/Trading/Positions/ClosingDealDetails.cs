/*
 * Holds a snapshot of one deal that closed a position: its identifiers, entry and execution times
 * and prices, side, commissions, profit, closed volume and symbol. The constructor copies each
 * argument into a get-only property, so the values cannot change after creation.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;
using System;

namespace Mobile.Domain.Trading.Positions;

public class ClosingDealDetails : IClosingDealDetails
{
    /// <summary>
    /// Performs no validation or conversion, and nullable arguments such as balance, execution
    /// price and the equity bounds are stored as given, including null.
    /// </summary>
    public ClosingDealDetails(long dealId, DateTime dealCreateTime, DateTime entryTime, decimal entryPrice,
        DateTime executionTime, TradeSide tradeSide, Commissions commissions, decimal netProfit,
        decimal? balance, Size closedVolume, ISymbol symbol, decimal? executionPrice, decimal? minEquity,
        decimal? maxEquity)
    {
        DealId = dealId;
        DealCreateTime = dealCreateTime;
        EntryTime = entryTime;
        EntryPrice = entryPrice;
        ExecutionTime = executionTime;
        TradeSide = tradeSide;
        Commissions = commissions;
        NetProfit = netProfit;
        Balance = balance;
        ClosedVolume = closedVolume;
        Symbol = symbol;
        ExecutionPrice = executionPrice;
        MinEquity = minEquity;
        MaxEquity = maxEquity;
    }

    public long DealId { get; }
    public DateTime DealCreateTime { get; }
    public DateTime EntryTime { get; }
    public decimal EntryPrice { get; }
    public DateTime ExecutionTime { get; }
    public TradeSide TradeSide { get; }
    public Commissions Commissions { get; }
    public decimal NetProfit { get; }
    public decimal? Balance { get; }
    public Size ClosedVolume { get; }
    public ISymbol Symbol { get; }
    /// <summary>
    /// Nullable, unlike EntryPrice, so readers must handle a missing execution price.
    /// </summary>
    public decimal? ExecutionPrice { get; }
    public decimal? MinEquity { get; }
    public decimal? MaxEquity { get; }
}
