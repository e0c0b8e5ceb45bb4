/*
 * Immutable snapshot of one position: id, side, entry price, volume, open and last-update times,
 * symbol, money digits and optional profit, swap and commission amounts. The nullable money fields
 * keep null when no value was given rather than becoming zero.
 */
using System;
using System.Diagnostics;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Copy.Positions;

/// <summary>
/// Shows open time, position id and symbol in the debugger so positions in a list can be told
/// apart.
/// </summary>
[DebuggerDisplay("time: {OpenDateTime} id: {PositionId} symbol: {SymbolInfo}")]
public sealed class CIdPosition : ICIdPosition
{
    public CIdPosition(long positionId,
        TradeSide tradeSide,
        decimal? profit,
        decimal entryPrice,
        DateTime openDateTime,
        decimal volume,
        ICIdSymbolInfo symbolInfo,
        int moneyDigits,
        DateTime lastUpdatedDateTime,
        decimal? swap,
        decimal? commission,
        decimal? mirroringCommission,
        decimal? introducingBrokerCommission)
    {
        PositionId = positionId;
        TradeSide = tradeSide;
        // The constructor argument named profit is stored as GrossProfit.
        GrossProfit = profit;
        EntryPrice = entryPrice;
        OpenDateTime = openDateTime;
        Volume = volume;
        SymbolInfo = symbolInfo;
        MoneyDigits = moneyDigits;
        LastUpdatedDateTime = lastUpdatedDateTime;
        Swap = swap;
        Commission = commission;
        MirroringCommission = mirroringCommission;
        IntroducingBrokerCommission = introducingBrokerCommission;
    }

    public long PositionId { get; }
    public TradeSide TradeSide { get; }
    public decimal? GrossProfit { get; }
    public decimal EntryPrice { get; }
    public DateTime OpenDateTime { get; }
    public DateTime LastUpdatedDateTime { get; }
    public decimal? Swap { get; }
    public decimal? Commission { get; }
    public decimal? MirroringCommission { get; }
    public decimal? IntroducingBrokerCommission { get; }
    public decimal Volume { get; }
    public int MoneyDigits { get; }
    public ICIdSymbolInfo SymbolInfo { get; }
}
