/*
 * Blotter item for a closed position. It is fixed to PositionClosed through its static field, and
 * the closing details are held in EventInfo.
 */
using System;

namespace Mobile.Domain.Blotter.Events.Trade;

public class PositionClosedBlotterItem : BlotterItemBase, IPositionClosedBlotterItem
{
    public PositionClosedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, 
        IPositionClosedEventInfo eventInfo) : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.PositionClosed;

    public IPositionClosedEventInfo EventInfo { get; }
}
