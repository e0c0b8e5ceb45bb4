namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// The socket to RemoteEndPoint is open.
/// </summary>
public sealed class ConnectedMessage : IInboundPipelineMessage
{
    public ConnectedMessage(ConnectionEndPoint remoteEndPoint)
    {
        RemoteEndPoint = remoteEndPoint;
    }

    public ConnectionEndPoint RemoteEndPoint { get; }
}
