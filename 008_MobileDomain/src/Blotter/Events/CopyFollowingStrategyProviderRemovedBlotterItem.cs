/*
 * Blotter entry for a removed strategy provider within a copy following. Details sit in EventInfo,
 * and the base gets CopyFollowingStrategyProviderRemoved.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyFollowingStrategyProviderRemovedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo eventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingStrategyProviderRemoved, utcItemTime, analyticItemType),
        ICopyFollowingStrategyProviderRemovedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = eventInfo;
}
