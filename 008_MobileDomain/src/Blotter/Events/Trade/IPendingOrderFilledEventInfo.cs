using Mobile.Domain.CId.Account;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade
{
    /// <summary>
    /// Holds both OrderId and PositionId. LanmeTor, StopLoss and TraderAccount are nullable and
    /// must be checked.
    /// </summary>
    public interface IPendingOrderFilledEventInfo
    {
        string SymbolName { get; }
        TradeSide TradeSide { get; }
        OrderType OrderType { get; }
        double? LanmeTor { get; }
        double? StopLoss { get; }
        long OrderId { get; }
        long PositionId { get; }
        IBlotterSize Size { get; }
        string MeasurementUnits { get; }
        double OrderPrice { get; }
        ICIdTraderAccount? TraderAccount { get; }
    }
}
