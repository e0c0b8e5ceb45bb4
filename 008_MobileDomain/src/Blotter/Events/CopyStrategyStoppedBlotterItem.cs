/*
 * Blotter item for a stopped copy strategy. The type is fixed to CopyStrategyProviderStopped, and
 * the id, time, analytic type and strategy info are passed in.
 */
using System;

namespace Mobile.Domain.Blotter.Events;

public class CopyStrategyStoppedBlotterItem : BlotterItemBase, ICopyStrategyStoppedBlotterItem
{
    public CopyStrategyStoppedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, ICopyStrategyEventInfo eventInfo) 
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyStrategyProviderStopped, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public ICopyStrategyEventInfo EventInfo { get; }
}
