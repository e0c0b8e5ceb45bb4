namespace Mobile.Domain.Network;

public enum NetworkState
{
    /// <summary>
    /// Disconnected is 0, so the default state is offline.
    /// </summary>
    Disconnected,
    ConnectedWifi,
    ConnectedData
}
