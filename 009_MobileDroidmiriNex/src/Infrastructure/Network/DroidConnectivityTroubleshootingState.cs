using Mobile.Domain.Application;
using Mobile.Domain.Network;
using Mobile.Infrastructure.Network.Ping;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

/// <summary>
/// Snapshot of the network for troubleshooting reports.
/// </summary>
public class DroidConnectivityTroubleshootingState : IServiceState
{
    public string Name => "Connectivity";

    public NetworkState NetworkState { get; set; }

    /// <summary>
    /// Null when there is no active network.
    /// </summary>
    public DroidNetworkInfo Info { get; set; }

    public KnownServersPingResult? KnownServersPingResult { get; set; }

    public string KnownServersPingLastError { get; set; }
}
