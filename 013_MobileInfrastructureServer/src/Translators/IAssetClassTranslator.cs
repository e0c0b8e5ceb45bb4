/*
 * Maps a ProtoAssetClass protobuf object to a domain IAssetClass value.
 */
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

public interface IAssetClassTranslator
{
    IAssetClass ToDomain(ProtoAssetClass protoObject);
}
