using Core.Container;
using Core.Protobuf.Server.Common;
using Mobile.Domain.Symbols;
using Mobile.Infrastructure.Server.Repositories.Positions;

namespace Mobile.Infrastructure.Server.Symbol;

/// <summary>
/// Turns a server asset into a domain asset: id, name, display name (the name when the server sends
/// none), digits and type (a currency when the server sends none). The asset message carries no
/// calendar alias, description or deposit flags, so those stay at the domain's neutral values
/// (empty texts, no flags).
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAssetTranslator))]
public class AssetTranslator : IAssetTranslator
{
    public IAsset ToDomain(ProtoAsset protoObject)
    {
        var name = protoObject.Name ?? string.Empty;
        var displayName = protoObject.ShouldSerializeDisplayName() && !string.IsNullOrEmpty(protoObject.DisplayName)
            ? protoObject.DisplayName
            : name;

        return new Asset(
            new AssetInfo(protoObject.AssetId, displayName, protoObject.Digits),
            name,
            string.Empty,
            string.Empty,
            protoObject.AssetType.ToDomain(),
            false,
            false,
            false);
    }
}
