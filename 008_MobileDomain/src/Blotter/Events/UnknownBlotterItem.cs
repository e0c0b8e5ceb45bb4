/*
 * Blotter item for events under BlotterItemType.Unknown. It keeps the raw protocol event type
 * number so the source event can still be identified.
 */
using System;

namespace Mobile.Domain.Blotter.Events;

public class UnknownBlotterItem : BlotterItemBase, IUnknownBlotterItem
{
    public UnknownBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, int protocolEventType) 
        : base(dynamicAndNotUniqueId, BlotterItemType.Unknown, utcItemTime, analyticItemType)
    {
        ProtocolEventType = protocolEventType;
    }

    public int ProtocolEventType { get; }
}
