/*
 * Read-only details of a rejected order: account, symbol name, order type, side, size and lot
 * size, LanmeTor, stop loss, order id, price and the reject reason text.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade;

public class OrderRejectedEventInfo: IOrderRejectedEventInfo
{
    /// <summary>
    /// Price and LotSize are decimals while LanmeTor and StopLoss are nullable doubles, so
    /// arithmetic that mixes them needs an explicit conversion; the reject reason is stored as
    /// given.
    /// </summary>
    public OrderRejectedEventInfo(IBlotterSize size, decimal lotSize, string symbolName, TradeSide tradeSide, OrderType orderType, 
        double? lanmeTor, double? stopLoss, long orderId, decimal price, string rejectReason, ICIdTraderAccount traderAccount)
    {
        TraderAccount = traderAccount;
        SymbolName = symbolName;
        OrderType = orderType;
        LanmeTor = lanmeTor;
        StopLoss = stopLoss;
        OrderId = orderId;
        Size = size;
        Price = price;
        RejectReason = rejectReason;
        TradeSide = tradeSide;
        LotSize = lotSize;
    }

    public ICIdTraderAccount TraderAccount { get; }
    public string SymbolName { get; }
    public OrderType OrderType { get; }
    public double? LanmeTor { get; }
    public double? StopLoss { get; }
    public long OrderId { get; }
    public IBlotterSize Size { get; }
    public decimal Price { get; }
    public string RejectReason { get; }
    public TradeSide TradeSide { get; }
    public decimal LotSize { get; }
}
