/*
 * Main connection state, with a nullable disconnect reason and a manual-disconnect flag.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId
{
    public interface ICIdConnectionStatus
    {
        CIdMainConnectionState State { get; }
        DisconnectReason? DisconnectReason { get; }
        bool IsDisconnectedManually { get; }
    }
}
