/*
 * Builds a snapshot of connectivity diagnostics: the current network state, Android connectivity
 * info, the last known-server ping results and the message of the last ping error. All three
 * sources are lazy and are resolved only when GetState is first called.
 */
using System;
using Mobile.Domain.Application;
using Mobile.Domain.Network;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Network.Ping;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidConnectivityTroubleshootingStateProvider : ITroubleshootingServiceStateProvider
{
    private readonly Lazy<IDroidConnectivityInfoProvider> _droidConnectivityInfoProvider;
    private readonly Lazy<IKnownServersPingMonitor> _knownServersPingMonitor;
    private readonly Lazy<INetworkStateProvider> _networkStateProvider;

    public DroidConnectivityTroubleshootingStateProvider(Lazy<INetworkStateProvider> networkStateProvider,
        Lazy<IDroidConnectivityInfoProvider> droidConnectivityInfoProvider,
        Lazy<IKnownServersPingMonitor> knownServersPingMonitor)
    {
        _networkStateProvider = networkStateProvider;
        _droidConnectivityInfoProvider = droidConnectivityInfoProvider;
        _knownServersPingMonitor = knownServersPingMonitor;
    }

    /// <summary>
    /// Virtual, so a subclass can replace the snapshot. Each call builds a new object from the
    /// current values.
    /// </summary>
    public virtual IServiceState GetState()
    {
        var networkStateProvider = _networkStateProvider.Value;
        var droidConnectivityInfoProvider = _droidConnectivityInfoProvider.Value;
        var knownServersPingMonitor = _knownServersPingMonitor.Value;

        // The ping error is kept only as its message text, and it is null when TryGetLastException
        // returns null.
        return new DroidConnectivityTroubleshootingState
        {
            NetworkState = networkStateProvider.NetworkState,
            Info = droidConnectivityInfoProvider.TryGetConnectivityInfo(),
            KnownServersPingResult = knownServersPingMonitor.TryGetLastResults(),
            KnownServersPingLastError = knownServersPingMonitor.TryGetLastException()?.Message
        };
    }
}
