/*
 * Blotter item for a modified position. It is typed PositionModified through its static field, and
 * the change details are held in EventInfo.
 */
using System;

namespace Mobile.Domain.Blotter.Events.Trade;

public class PositionModifiedBlotterItem : BlotterItemBase, IPositionModifiedBlotterItem
{
    public PositionModifiedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        IPositionModifiedEventInfo eventInfo) 
        : base(dynamicAndNotUniqueId, BlotterItemType, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public static readonly BlotterItemType BlotterItemType = BlotterItemType.PositionModified;

    public IPositionModifiedEventInfo EventInfo { get; }
}
