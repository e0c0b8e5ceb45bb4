/*
 * Blotter item that pairs a trading central target with its symbol, under the fixed item type
 * Target taken from the static field.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Common;
using System;

namespace Mobile.Domain.Blotter.Events;

public class TargetBlotterItem : BlotterItemBase, ITargetBlotterItem
{
    public TargetBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, 
        ITradingCentralTarget tradingCentralTarget, ISymbol symbolModel) :
        base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        // Both references are stored as given, with no null check.
        TradingCentralTarget = tradingCentralTarget;
        SymbolModel = symbolModel;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.Target;

    public ITradingCentralTarget TradingCentralTarget { get; }
    public ISymbol SymbolModel { get; }
}
