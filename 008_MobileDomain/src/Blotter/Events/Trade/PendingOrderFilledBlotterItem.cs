/*
 * Blotter item for a filled pending order. It is fixed to the PendingOrderFilled type through its
 * static field, with the order and position details in EventInfo.
 */
using System;

namespace Mobile.Domain.Blotter.Events.Trade;

public class PendingOrderFilledBlotterItem : BlotterItemBase, IPendingOrderFilledBlotterItem
{
    public PendingOrderFilledBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, 
        IPendingOrderFilledEventInfo eventInfo) : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.PendingOrderFilled;

    public IPendingOrderFilledEventInfo EventInfo { get; }
}
