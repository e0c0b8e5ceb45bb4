/*
 * Blotter entry for a changed copy strategy. Its details are in EventInfo, and the base receives
 * CopyStrategyProviderChanged.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyStrategyChangedBlotterItem(long dynamicAndNotUniqueId, DateTime utcItemTime, string analyticItemType,
        ICopyStrategyEventInfo eventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyStrategyProviderChanged, utcItemTime, analyticItemType),
        ICopyStrategyChangedBlotterItem
{
    public ICopyStrategyEventInfo EventInfo { get; } = eventInfo;
}
