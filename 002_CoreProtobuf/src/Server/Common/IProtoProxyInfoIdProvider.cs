namespace Core.Protobuf.Server.Common;

/// <summary>
/// Gives every proxy name a stable numeric id for the life of the process.
/// </summary>
public interface IProtoProxyInfoIdProvider
{
    long GetIdOrGenerateNew(string proxyId);

    long? TryGetId(string proxyId);
}
