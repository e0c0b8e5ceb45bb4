namespace Mobile.Droid.miriNex.Infrastructure.Network;

/// <summary>
/// Reads what Android reports about the active network.
/// </summary>
public interface IDroidConnectivityInfoProvider
{
    /// <summary>
    /// The active network's handle, link and capabilities; null when there is no active network.
    /// </summary>
    DroidNetworkInfo TryGetConnectivityInfo();
}
