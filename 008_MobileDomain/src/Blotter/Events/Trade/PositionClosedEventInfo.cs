/*
 * Read-only details of a closed position: how it was closed, the deal's id, type and execution
 * price, net profit and units, plus the position's size, symbol name, side, LanmeTor, stop loss,
 * id and account.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Deals;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade;

public class PositionClosedEventInfo: IPositionClosedEventInfo
{
    /// <summary>
    /// NetProfit is a decimal while ExecutionPrice is a double; no sign or consistency check is
    /// done, so profit and loss arrive exactly as the caller passes them.
    /// </summary>
    public PositionClosedEventInfo(PositionClosedType positionClosedType, double executionPrice, DealType dealType, long dealId, 
        IBlotterSize size, string symbolName, TradeSide tradeSide, double? lanmeTor, double? stopLoss, long positionId, decimal netProfit,
        string measurementUnits, ICIdTraderAccount traderAccount)
    {
        PositionClosedType = positionClosedType;
        ExecutionPrice = executionPrice;
        DealType = dealType;
        DealId = dealId;
        NetProfit = netProfit;
        MeasurementUnits = measurementUnits;
        Size = size;
        SymbolName = symbolName;
        TradeSide = tradeSide;
        LanmeTor = lanmeTor;
        StopLoss = stopLoss;
        PositionId = positionId;
        TraderAccount = traderAccount;
    }

    public string SymbolName { get; }
    public TradeSide TradeSide { get; }
    public double? LanmeTor { get; }
    public double? StopLoss { get; }
    public long PositionId { get; }
    public IBlotterSize Size { get; }
    public ICIdTraderAccount TraderAccount { get; }
    public string MeasurementUnits { get; }
    public PositionClosedType PositionClosedType { get; }
    public double ExecutionPrice { get; }
    public DealType DealType { get; }
    public long DealId { get; }
    public decimal NetProfit { get; }
}
