/*
 * Converts a ProtoDealOffset protobuf object into the domain IOffset type.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Deals;

namespace Mobile.Infrastructure.Server.Translators;

public interface IOffsetTranslator
{
    IOffset ToDomain(ProtoDealOffset protoObject);
}
