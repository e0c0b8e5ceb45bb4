/*
 * Blotter entry for a started copy following. Its details live in EventInfo, and the base is given
 * the CopyFollowingStarted type.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyFollowingStartedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo copyInvestmentEventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingStarted, utcItemTime, analyticItemType),
        ICopyFollowingStartedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = copyInvestmentEventInfo;
}
