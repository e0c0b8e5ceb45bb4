/*
 * Converts one ProtoDepthSnapshotEntry protobuf message into a domain DepthSnapshotEntry.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.PriceSnapshot;

namespace Mobile.Infrastructure.Server.Translators;

public interface ICommonDepthSnapshotEntryTranslator
{
    DepthSnapshotEntry ToDomain(ProtoDepthSnapshotEntry protoObject);
}
