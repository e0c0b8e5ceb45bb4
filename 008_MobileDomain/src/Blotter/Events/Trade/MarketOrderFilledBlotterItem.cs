/*
 * Blotter item for a filled market order. Its type is fixed to MarketOrderFilled through the
 * static field, and all trade details live in EventInfo.
 */
using System;

namespace Mobile.Domain.Blotter.Events.Trade;

public class MarketOrderFilledBlotterItem : BlotterItemBase, IMarketOrderFilledBlotterItem
{
    public MarketOrderFilledBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, 
        IMarketOrderFilledEventInfo eventInfo) : 
        base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.MarketOrderFilled;

    public IMarketOrderFilledEventInfo EventInfo { get; }
}
