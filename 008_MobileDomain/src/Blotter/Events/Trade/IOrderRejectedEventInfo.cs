using Mobile.Domain.CId.Account;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade
{
    /// <summary>
    /// Price and LotSize are decimals while LanmeTor and StopLoss are doubles, so convert
    /// explicitly when comparing them.
    /// </summary>
    public interface IOrderRejectedEventInfo
    {
        string SymbolName { get; }
        TradeSide TradeSide { get; }
        OrderType OrderType { get; }
        double? LanmeTor { get; }
        double? StopLoss { get; }
        long OrderId { get; }
        IBlotterSize Size { get; }
        decimal Price { get; }
        string RejectReason { get; }
        ICIdTraderAccount? TraderAccount { get; }
        decimal LotSize { get; }
    }
}
