using Core.Container;
using Core.Protobuf.CId.Messages;
using Mobile.Domain.CId.Watchlist;

namespace Mobile.Infrastructure.Server.Connection.CId.Translators;

/// <summary>
/// The version the server gave the created or updated object.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICIdCloudCrudTranslator))]
public sealed class CIdCloudCrudTranslator : ICIdCloudCrudTranslator
{
    public CIdCloudObjectVersion ToDomain(ProtoHubCloudCreateRes protoObject) => new(protoObject.Version);

    public CIdCloudObjectVersion ToDomain(ProtoHubCloudUpdateRes protoObject) => new(protoObject.Version);
}
