/*
 * Makes IServerRequest handles: one bound to a command id and a final inbound handler, and a
 * separate one for the disconnected case.
 */
using Mobile.Connection.Handlers.Inbound;
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection.ServerRequests
{
    public interface IServerRequestFactory
    {
        IServerRequest CreateServerRequest(string cmdId, IFinalInboundHandler finalHandler);

        IServerRequest CreateDisconnectedServerRequest();
    }
}
