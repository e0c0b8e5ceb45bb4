/*
 * Details of a filled market order. PositionPrice is a double; LanmeTor, StopLoss,
 * MeasurementUnits and TraderAccount are nullable, so callers must check them before use.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade
{
    public interface IMarketOrderFilledEventInfo
    {
        string SymbolName { get; }
        TradeSide TradeSide { get; }
        double? LanmeTor { get; }
        double? StopLoss { get; }
        long PositionId { get; }
        IBlotterSize Size { get; }
        string? MeasurementUnits { get; }
        double PositionPrice { get; }
        ICIdTraderAccount? TraderAccount { get; }
    }
}
