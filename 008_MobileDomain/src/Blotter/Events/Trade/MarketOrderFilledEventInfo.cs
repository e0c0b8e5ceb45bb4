/*
 * Read-only details of a filled market order: size, symbol name, side, LanmeTor, stop loss,
 * position id, measurement units, position price and trader account.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade;

public class MarketOrderFilledEventInfo: IMarketOrderFilledEventInfo
{
    /// <summary>
    /// LanmeTor and stopLoss are nullable and stay null when absent; PositionPrice is a double,
    /// while Size is any IBlotterSize, such as a spread betting stake.
    /// </summary>
    public MarketOrderFilledEventInfo(IBlotterSize size, string symbolName, TradeSide tradeSide, double? lanmeTor,
        double? stopLoss, long positionId, string measurementUnits, double positionPrice, ICIdTraderAccount traderAccount)
    {
        TraderAccount = traderAccount;
        SymbolName = symbolName;
        TradeSide = tradeSide;
        LanmeTor = lanmeTor;
        StopLoss = stopLoss;
        PositionId = positionId;
        MeasurementUnits = measurementUnits;
        PositionPrice = positionPrice;
        Size = size;
    }

    public string SymbolName { get; }
    public TradeSide TradeSide { get; }
    public double? LanmeTor { get; }
    public double? StopLoss { get; }
    public long PositionId { get; }
    public IBlotterSize Size { get; }
    public string MeasurementUnits { get; }
    public double PositionPrice { get; }
    public ICIdTraderAccount TraderAccount { get; }
}
