namespace Mobile.ViewModels.Controls.ActionBar;

/// <summary>
/// The connection state shown by the action bar: first whether the network is reachable, then the
/// state of the connection to the servers.
/// </summary>
public enum ConnectionStatusType
{
    NotReachable,
    Reachable,
    Connecting,
    Reconnecting,
    Disconnected,
    Connected,
    Online
}
