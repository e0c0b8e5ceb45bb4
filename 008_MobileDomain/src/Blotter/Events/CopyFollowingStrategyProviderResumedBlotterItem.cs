/*
 * Blotter entry for a resumed strategy provider within a copy following. Details sit in EventInfo,
 * and the base gets CopyFollowingStrategyProviderResumed.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyFollowingStrategyProviderResumedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo eventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingStrategyProviderResumed, utcItemTime, analyticItemType),
        ICopyFollowingStrategyProviderResumedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = eventInfo;
}
