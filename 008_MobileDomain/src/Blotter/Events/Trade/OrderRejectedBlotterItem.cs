/*
 * Blotter item for a rejected order. It is typed as OrderRejected through its static field and
 * carries the rejection details in EventInfo.
 */
using System;

namespace Mobile.Domain.Blotter.Events.Trade;

public class OrderRejectedBlotterItem : BlotterItemBase, IOrderRejectedBlotterItem
{
    public OrderRejectedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, 
        IOrderRejectedEventInfo eventInfo) : 
        base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.OrderRejected;

    public IOrderRejectedEventInfo EventInfo { get; }
}
