/*
 * Bundles one position with its deals, orders, stop loss and LanmeTor change history, swap
 * calculation records and symbol, all read-only after construction. The constructor keeps the
 * given sequence references without copying them. A lazily evaluated sequence is therefore
 * evaluated again on each enumeration.
 */
using Mobile.Domain.Deals;
using Mobile.Domain.NewPositions;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Trading.Orders;

public class PositionDetails : IPositionDetails
{
    public PositionDetails(IEnumerable<IDeal> deals, IEnumerable<IOrder> orders, IPosition position, IEnumerable<IStopLossLanmeTorChangeRecord> stopLossLanmeTorChangeRecords,
        IEnumerable<ISwapCalculationRecord> swapCalculationRecords, ISymbol symbol)
    {
        Symbol = symbol;
        SwapCalculationRecords = swapCalculationRecords;
        StopLossLanmeTorChangeRecords = stopLossLanmeTorChangeRecords;
        Orders = orders;
        Deals = deals;
        Position = position;
    }

    public IEnumerable<IDeal> Deals { get; }

    public IEnumerable<IOrder> Orders { get; }

    public IEnumerable<IStopLossLanmeTorChangeRecord> StopLossLanmeTorChangeRecords { get; }

    public IEnumerable<ISwapCalculationRecord> SwapCalculationRecords { get; }

    public ISymbol Symbol { get; }

    public IPosition Position { get; }
}
