using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.Translators;

/// <summary>
/// The server's asset class carries its id and name; the rest keeps the domain's defaults.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAssetClassTranslator))]
public sealed class AssetClassTranslator : IAssetClassTranslator
{
    public IAssetClass ToDomain(ProtoAssetClass protoObject) => new AssetClass { Id = protoObject.Id, Name = protoObject.Name ?? string.Empty };
}
