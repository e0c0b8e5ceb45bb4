/*
 * Reads a symbol id from a position details response and returns it as a nullable long.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Translators;

public interface IProtoPositionDetailsResGetSymbolIdService
{
    long? GetSymbolId(ProtoPositionDetailsRes protoPositionDetailsRes);
}
