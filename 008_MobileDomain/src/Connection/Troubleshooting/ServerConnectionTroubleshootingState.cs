/*
 * Troubleshooting snapshot of the trading server connection, filled by
 * ServerConnectionStateProvider; logins and version are null when unknown.
 */
using Mobile.Domain.Application;

namespace Mobile.Domain.Connection.Troubleshooting;

public class ServerConnectionTroubleshootingState : IServiceState
{
    public string Name => "Server Connection";

    public ServerConnectionState State { get; set; }
    public long? CurrentLogin { get; set; }
    public long? LastLogin { get; set; }
    public string? ServerVersion { get; set; }
}
