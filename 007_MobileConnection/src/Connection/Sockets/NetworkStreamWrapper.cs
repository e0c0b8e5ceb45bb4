/*
 * Exposes a NetworkStream as a plain Stream behind INetworkStream; disposing the wrapper disposes
 * the stream, so the returned Stream must not be used after that.
 */
using System.IO;
using System.Net.Sockets;

namespace Mobile.Connection.Connection.Sockets;

public sealed class NetworkStreamWrapper : INetworkStream
{
    private readonly NetworkStream _networkStream;

    public NetworkStreamWrapper(NetworkStream networkStream)
    {
        _networkStream = networkStream;
    }

    public Stream GetStream()
    {
        return _networkStream;
    }

    public void Dispose()
    {
        _networkStream.Dispose();
    }
}
