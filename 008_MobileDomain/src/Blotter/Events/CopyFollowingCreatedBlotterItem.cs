/*
 * Blotter entry for a newly created copy following, holding all its details in one
 * ICopyInvestmentEventInfo. The debugger view adds EventInfo to the usual type, id and time.
 */
using System.Diagnostics;

namespace Mobile.Domain.Blotter.Events;

[DebuggerDisplay("{ItemType};eventInfo:{EventInfo};id:{DynamicAndNotUniqueId};time:{UtcItemTime}:")]
public class CopyFollowingCreatedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo copyInvestmentEventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingCreated, utcItemTime, analyticItemType),
        ICopyFollowingCreatedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = copyInvestmentEventInfo;
}
