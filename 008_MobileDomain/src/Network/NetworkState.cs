namespace Mobile.Domain.Network;

public enum NetworkState
{
    /// <summary>
    /// Disconnected is 0, so the default state is offline.
    /// </summary>
    Disconnected,
    ConnectedWifi,
    ConnectedData,

    // Other names of the same states, used by the network code.
    None = Disconnected,
    NotConnected = Disconnected,
    NotReachable = Disconnected,
    Wifi = ConnectedWifi,
    GprsSocketsOnly = ConnectedData,
}
