/*
 * Blotter entry for a stopped strategy provider within a copy following. Details sit in EventInfo,
 * and the base gets CopyFollowingStrategyProviderStopped.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyFollowingStrategyProviderStoppedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyInvestmentEventInfo eventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyFollowingStrategyProviderStopped, utcItemTime, analyticItemType),
        ICopyFollowingStrategyProviderStoppedBlotterItem
{
    public ICopyInvestmentEventInfo EventInfo { get; } = eventInfo;
}
