using Mobile.Domain.CId.Account;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade
{
    /// <summary>
    /// NetProfit is a decimal but ExecutionPrice is a double. LanmeTor, StopLoss and
    /// TraderAccount may be null and must be checked.
    /// </summary>
    public interface IPositionClosedEventInfo
    {
        PositionClosedType PositionClosedType { get; }
        double ExecutionPrice { get; }
        DealType DealType { get; }
        long DealId { get; }
        decimal NetProfit { get; }
        string SymbolName { get; }
        TradeSide TradeSide { get; }
        double? LanmeTor { get; }
        double? StopLoss { get; }
        long PositionId { get; }
        IBlotterSize Size { get; }
        ICIdTraderAccount? TraderAccount { get; }
        string MeasurementUnits { get; }
    }
}
