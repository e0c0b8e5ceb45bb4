using Mobile.Connection.Connection.Sockets;

namespace Mobile.Connection.Connection.Factories;

/// <summary>
/// Makes the not yet connected secure stream to an end point.
/// </summary>
public interface ISslConnectionFactory
{
    ISslStream Create(ConnectionEndPoint connectionEndPoint, string protocol);
}
