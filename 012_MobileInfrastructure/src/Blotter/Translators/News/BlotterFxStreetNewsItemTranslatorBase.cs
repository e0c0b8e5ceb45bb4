/*
 * Shared translation of FxStreet-style news payloads into FxStreetNewsItem. Subclasses supply the
 * proto type, the domain types and the rule that picks the domain type for each payload.
 */
using Core.Protobuf.Blotter;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Events.FxStreetNews;

namespace Mobile.Infrastructure.Blotter.Translators.News;

public abstract class BlotterFxStreetNewsItemTranslatorBase : BlotterPayloadTranslatorBase<ProtoCIDFXStreetNews>
{
    /// <summary>
    /// Called once per item; its result becomes the FxStreetNewsItem's type.
    /// </summary>
    protected abstract BlotterItemType GetBlotterItemType(ProtoCIDFXStreetNews protoItem);

    protected override Task<IBlotterItem> TranslateAsync(ProtoBlotterItem protoBlotterItem, ProtoCIDFXStreetNews payload, IPublicCancellationToken cancellationToken)
    {
        var itemType = protoBlotterItem.ItemType;
        var blotterItemType = GetBlotterItemType(payload);

        IBlotterItem serverBlotterItem = new FxStreetNewsItem(
            protoBlotterItem.ItemId,
            blotterItemType,
            UnixTimeFormatHelper.GetDateTimeFromMilliseconds(protoBlotterItem.UtcItemTimestamp),
            itemType.ToString(),
            payload.Title,
            payload.ImageUrl,
            payload.Summary,
            payload.Html);

        // Nothing here awaits, so the finished item is wrapped in a completed task.
        return Task.FromResult(serverBlotterItem);
    }
}
