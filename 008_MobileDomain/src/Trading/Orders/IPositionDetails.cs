/*
 * Gathers what belongs to one position into one read-only shape: the position and its symbol, the
 * deals and orders behind it, and its stop loss/LanmeTor change history and swap calculation
 * history as sequences.
 */
using System.Collections.Generic;
using Mobile.Domain.Deals;
using Mobile.Domain.NewPositions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Orders
{
    public interface IPositionDetails
    {
        IEnumerable<IDeal> Deals { get; }
        IEnumerable<IOrder> Orders { get; }
        IPosition Position { get; }
        IEnumerable<IStopLossLanmeTorChangeRecord> StopLossLanmeTorChangeRecords { get; }
        IEnumerable<ISwapCalculationRecord> SwapCalculationRecords { get; }
        ISymbol Symbol { get; }
    }
}
