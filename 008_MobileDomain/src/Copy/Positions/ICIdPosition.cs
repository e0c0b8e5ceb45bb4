/*
 * Copy position: id, side, entry price, open and last-update times, volume, money digits and
 * symbol info. Gross profit, swap and each commission amount are nullable.
 */
using System;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Copy.Positions
{
    public interface ICIdPosition
    {
        long PositionId { get; }
        TradeSide TradeSide { get; }
        decimal? GrossProfit { get; }
        decimal EntryPrice { get; }
        DateTime OpenDateTime { get; }
        DateTime LastUpdatedDateTime { get; }
        decimal Volume { get; }
        int MoneyDigits { get; }
        
        ICIdSymbolInfo SymbolInfo { get; }
        
        decimal? Swap { get; }
        decimal? Commission { get; }
        decimal? MirroringCommission { get; }
        decimal? IntroducingBrokerCommission { get; }
    }
}
