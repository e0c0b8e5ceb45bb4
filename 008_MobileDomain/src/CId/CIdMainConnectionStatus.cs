/*
 * Describes the main CId connection as a state plus an optional disconnect reason. The three
 * shared instances cover states without a reason, and a disconnect with a reason is built through
 * the public constructor.
 */
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId;

public class CIdMainConnectionStatus : ICIdConnectionStatus
{
    private CIdMainConnectionStatus(CIdMainConnectionState state)
    {
        State = state;
    }

    public CIdMainConnectionStatus(DisconnectReason disconnectReason)
    {
        State = CIdMainConnectionState.Disconnected;
        DisconnectReason = disconnectReason;
    }

    public static readonly CIdMainConnectionStatus Authenticating = new(CIdMainConnectionState.Authenticating);
    public static readonly CIdMainConnectionStatus Authenticated = new(CIdMainConnectionState.Authenticated);
    public static readonly CIdMainConnectionStatus DisconnectedWithNoReason = new(CIdMainConnectionState.Disconnected);

    public CIdMainConnectionState State { get; }

    public DisconnectReason? DisconnectReason { get; }

    /// <summary>
    /// True when no reason is set, so the Authenticating and Authenticated instances also report
    /// true.
    /// </summary>
    public bool IsDisconnectedManually => DisconnectReason is null || DisconnectReason == Connection.DisconnectReason.Manually;
}
