using System;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// One WebSocket message read from the socket. Only the first Buffer.Length bytes are valid.
/// </summary>
public sealed class ReceivedBytesMessage : IInboundPipelineMessage, IDisposable
{
    private bool _isDisposed;

    public ReceivedBytesMessage(IBuffer buffer)
    {
        Buffer = buffer;
    }

    public IBuffer Buffer { get; }

    /// <summary>
    /// The buffer goes back to its pool once; later calls do nothing.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        Buffer.Dispose();
    }
}
