using System;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Connection.Sockets;

/// <summary>
/// An encrypted message stream to a server: each write is one message, each read returns one
/// whole message.
/// </summary>
public interface ISslStream : IDisposable
{
    Task Connect();

    Task WriteAsync(byte[] buffer, int offset, int count, CancellationToken cancellationToken);

    /// <summary>
    /// The caller owns the returned buffer and disposes it.
    /// </summary>
    Task<IBuffer> ReadAsync(CancellationToken cancellationToken);
}
