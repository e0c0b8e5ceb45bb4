/*
 * Stores a modified position's size, symbol name, side, LanmeTor, stop loss, position id and
 * trader account, each set once in the constructor.
 */
using Mobile.Domain.CId.Account;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.Trade;

/// <summary>
/// PositionModifiedType tells what kind of change this was. LanmeTor and StopLoss stay null when
/// passed null.
/// </summary>
public class PositionModifiedEventInfo: IPositionModifiedEventInfo
{
    /// <summary>
    /// Values go straight into getter-only properties with no checks, so a Size or traderAccount
    /// passed as null is kept as null.
    /// </summary>
    public PositionModifiedEventInfo(PositionModifiedType positionModifiedType, IBlotterSize size, string symbolName, TradeSide tradeSide, 
        double? lanmeTor, double? stopLoss, long positionId, ICIdTraderAccount traderAccount)
    {
        PositionModifiedType = positionModifiedType;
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
    public PositionModifiedType PositionModifiedType { get; }
}
