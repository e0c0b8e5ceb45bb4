/*
 * Blotter item for a removed copy strategy. The item type is fixed to CopyStrategyProviderRemoved,
 * and the caller supplies the id, time, analytic type and shared strategy info.
 */
using System;

namespace Mobile.Domain.Blotter.Events;

public class CopyStrategyRemovedBlotterItem : BlotterItemBase, ICopyStrategyRemovedBlotterItem
{
    public CopyStrategyRemovedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, ICopyStrategyEventInfo eventInfo) 
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyStrategyProviderRemoved, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public ICopyStrategyEventInfo EventInfo { get; }
}
