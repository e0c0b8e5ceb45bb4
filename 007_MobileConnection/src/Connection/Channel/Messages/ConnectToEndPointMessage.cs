namespace Mobile.Connection.Connection.Channel.Messages;

/// <summary>
/// Asks the network channel to open a WebSocket to RemoteEndPoint with the given sub-protocol.
/// </summary>
public sealed class ConnectToEndPointMessage : IOutboundPipelineMessage
{
    public ConnectToEndPointMessage(ConnectionEndPoint remoteEndPoint, string protocol)
    {
        RemoteEndPoint = remoteEndPoint;
        Protocol = protocol;
    }

    public ConnectionEndPoint RemoteEndPoint { get; }

    public string Protocol { get; }

    public override string ToString()
    {
        return $"{nameof(ConnectToEndPointMessage)} {RemoteEndPoint} ({Protocol})";
    }
}
