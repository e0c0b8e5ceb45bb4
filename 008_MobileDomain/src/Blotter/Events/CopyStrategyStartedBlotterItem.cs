/*
 * Blotter item for a started copy strategy. The type is always CopyStrategyProviderStarted, and
 * the strategy details come from the shared event info object.
 */
using System;

namespace Mobile.Domain.Blotter.Events;

public class CopyStrategyStartedBlotterItem : BlotterItemBase, ICopyStrategyStartedBlotterItem
{
    public CopyStrategyStartedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType, ICopyStrategyEventInfo eventInfo) 
        : base(dynamicAndNotUniqueId, BlotterItemType.CopyStrategyProviderStarted, utcItemTime, analyticItemType)
    {
        EventInfo = eventInfo;
    }

    public ICopyStrategyEventInfo EventInfo { get; }
}
