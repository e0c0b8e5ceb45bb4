using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade
{
    /// <summary>
    /// Carries no price or profit. LanmeTor and StopLoss may be null.
    /// </summary>
    public interface IPositionModifiedEventInfo
    {
        PositionModifiedType PositionModifiedType { get; }
        string SymbolName { get; }
        TradeSide TradeSide { get; }
        double? LanmeTor { get; }
        double? StopLoss { get; }
        long PositionId { get; }
        IBlotterSize Size { get; }
        ICIdTraderAccount? TraderAccount{ get; }
    }
}
