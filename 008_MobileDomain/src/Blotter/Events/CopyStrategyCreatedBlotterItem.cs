/*
 * Blotter entry for a newly created copy strategy. Its details are in EventInfo, and the base
 * receives CopyStrategyProviderCreated.
 */
namespace Mobile.Domain.Blotter.Events;

public class CopyStrategyCreatedBlotterItem(long dynamicAndNotUniqueId,
        DateTime utcItemTime, string analyticItemType, ICopyStrategyEventInfo eventInfo)
    : BlotterItemBase(dynamicAndNotUniqueId, BlotterItemType.CopyStrategyProviderCreated, utcItemTime, analyticItemType),
        ICopyStrategyCreatedBlotterItem
{
    public ICopyStrategyEventInfo EventInfo { get; } = eventInfo;
}
