/*
 * Read-only details of a filled pending order. It carries both the order id and the position id,
 * along with size, symbol name, side, order type, order price, units and account.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Trade;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade;

public class PendingOrderFilledEventInfo: IPendingOrderFilledEventInfo
{
    /// <summary>
    /// OrderPrice is a double and the two ids are independent longs, with nothing checking that
    /// they refer to related records; LanmeTor and stopLoss stay null when passed null.
    /// </summary>
    public PendingOrderFilledEventInfo(IBlotterSize size, string symbolName, TradeSide tradeSide, OrderType orderType,
        double? lanmeTor, double? stopLoss, long orderId, long positionId, string measurementUnits, double orderPrice, ICIdTraderAccount traderAccount)
    {
        Size = size;
        TraderAccount = traderAccount;
        SymbolName = symbolName;
        TradeSide = tradeSide;
        OrderType = orderType;
        LanmeTor = lanmeTor;
        StopLoss = stopLoss;
        OrderId = orderId;
        PositionId = positionId;
        MeasurementUnits = measurementUnits;
        OrderPrice = orderPrice;
    }

    public string SymbolName { get; }
    public TradeSide TradeSide { get; }
    public OrderType OrderType { get; }
    public double? LanmeTor { get; }
    public double? StopLoss { get; }
    public long OrderId { get; }
    public long PositionId { get; }
    public IBlotterSize Size { get; }
    public string MeasurementUnits { get; }
    public double OrderPrice { get; }
    public ICIdTraderAccount TraderAccount { get; }
}
