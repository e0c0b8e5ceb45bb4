using Core.Container;
using Mobile.Connection.Connection.Services;
using Mobile.Connection.Connection.Sockets;

namespace Mobile.Connection.Connection.Factories;

/// <summary>
/// Each call makes a new secure WebSocket stream; nothing is shared between connections except the
/// buffer pool.
/// </summary>
[Export(typeof(ISslConnectionFactory))]
public sealed class SslEncryptedConnectionFactory : ISslConnectionFactory
{
    private readonly IBufferPoolService _bufferPoolService;

    public SslEncryptedConnectionFactory(IBufferPoolService bufferPoolService)
    {
        _bufferPoolService = bufferPoolService;
    }

    public ISslStream Create(ConnectionEndPoint connectionEndPoint, string protocol)
    {
        return new WebSocketSslStream(connectionEndPoint, _bufferPoolService, protocol);
    }
}
