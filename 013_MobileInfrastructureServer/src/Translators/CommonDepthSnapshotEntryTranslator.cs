/*
 * Converts a protobuf depth-of-market entry into a DepthSnapshotEntry. Each quote's presence flag
 * is passed to the quote conversion, and the volume is converted from cents.
 */
using Mobile.Domain.PriceSnapshot;
using Core.Container;
using Core.Protobuf.Common.Extensions;
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Translators;

[Export(typeof(ICommonDepthSnapshotEntryTranslator))]
public class CommonDepthSnapshotEntryTranslator : ICommonDepthSnapshotEntryTranslator
{
    public DepthSnapshotEntry ToDomain(ProtoDepthSnapshotEntry protoObject)
    {
        // The checked cast throws OverflowException if Volume does not fit in a long.
        return new DepthSnapshotEntry
        {
            Bid = protoObject.Bid.ToDecimalFromServerQuote(protoObject.ShouldSerializeBid()),
            Ask = protoObject.Ask.ToDecimalFromServerQuote(protoObject.ShouldSerializeAsk()),
            Volume = checked((long)protoObject.Volume).ToMoneyFromCents()
        };
    }
}
