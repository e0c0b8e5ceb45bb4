/*
 * Blotter entry for a stopped copy following. Its details live in EventInfo, and the base is given
 * the CopyFollowingStopped type.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyFollowingStoppedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo copyInvestmentEventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingStopped, utcItemTime, analyticItemType),
        ICopyFollowingStoppedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = copyInvestmentEventInfo;
}
