using System;
using Mobile.Connection.Connection.Services;

namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// Bytes to write to the socket as one WebSocket message. The channel disposes the buffer after
/// writing it.
/// </summary>
public sealed class SendBytesMessage : IOutboundPipelineMessage, IDisposable
{
    public SendBytesMessage(IBuffer buffer, bool isHandshake = false)
    {
        Buffer = buffer;
        IsHandshake = isHandshake;
    }

    public IBuffer Buffer { get; }

    public bool IsHandshake { get; }

    public void Dispose()
    {
        Buffer.Dispose();
    }
}
