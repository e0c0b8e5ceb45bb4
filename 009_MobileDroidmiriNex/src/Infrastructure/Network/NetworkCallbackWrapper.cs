/*
 * Android network callback that reports each connectivity event to the connectivity info logger
 * and then calls the base implementation. Every event except a link-property change also raises
 * Invalidated. Platform objects are turned into plain DroidNetworkLinkInfo and
 * DroidNetworkCapabilitiesInfo snapshots before logging.
 */
using System;
using System.Linq;
using Android.Net;
using Android.OS;
using Core.Tools.Extensions;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class NetworkCallbackWrapper : ConnectivityManager.NetworkCallback, Droid.Infrastructure.Network.INetworkCallback
{
    private readonly IDroidConnectivityInfoLogger _connectivityInfoLogger;

    public NetworkCallbackWrapper(IDroidConnectivityInfoLogger connectivityInfoLogger)
    {
        _connectivityInfoLogger = connectivityInfoLogger;
    }

    /// <summary>
    /// Raised after logging and before the base call, for each event except link-property changes.
    /// </summary>
    public event System.Action Invalidated;

    /// <summary>
    /// Keeps only the interface name from the link properties.
    /// </summary>
    internal static DroidNetworkLinkInfo Translate(LinkProperties linkProperties)
    {
        return new DroidNetworkLinkInfo(linkProperties.InterfaceName);
    }

    public override void OnAvailable(Android.Net.Network network)
    {
        _connectivityInfoLogger.OnAvailable(network.NetworkHandle);
        RaiseInvalidated();
        base.OnAvailable(network);
    }

    /// <summary>
    /// maxMsToLive is passed to the logger unchanged.
    /// </summary>
    public override void OnLosing(Android.Net.Network network, int maxMsToLive)
    {
        _connectivityInfoLogger.OnLosing(network.NetworkHandle, maxMsToLive);
        RaiseInvalidated();
        base.OnLosing(network, maxMsToLive);
    }

    public override void OnLost(Android.Net.Network network)
    {
        _connectivityInfoLogger.OnLost(network.NetworkHandle);
        RaiseInvalidated();
        base.OnLost(network);
    }

    public override void OnUnavailable()
    {
        _connectivityInfoLogger.OnUnavailable();
        RaiseInvalidated();
        base.OnUnavailable();
    }

    public override void OnCapabilitiesChanged(Android.Net.Network network, NetworkCapabilities networkCapabilities)
    {
        _connectivityInfoLogger.OnCapabilitiesChanged(network.NetworkHandle, Translate(networkCapabilities));
        RaiseInvalidated();
        base.OnCapabilitiesChanged(network, networkCapabilities);
    }

    public override void OnLinkPropertiesChanged(Android.Net.Network network, LinkProperties linkProperties)
    {
        _connectivityInfoLogger.OnLinkPropertiesChanged(network.NetworkHandle, Translate(linkProperties));
        // Link-property changes are only logged; Invalidated is not raised here.
        base.OnLinkPropertiesChanged(network, linkProperties);
    }

    internal static DroidNetworkCapabilitiesInfo Translate(NetworkCapabilities networkCapabilities)
    {
        // Every defined enum value is tested against the platform object, so the arrays list
        // exactly the values reported as present. For example, a validated Wi-Fi network yields
        // TransportType.Wifi in transports and NetCapability.Validated in capabilities.
        var allNetCapabilities = (NetCapability[])Enum.GetValues(typeof(NetCapability));
        var allTransportTypes = (TransportType[])Enum.GetValues(typeof(TransportType));

        var capabilities = allNetCapabilities.Where(networkCapabilities.HasCapability).ToArray();
        var transports = allTransportTypes.Where(networkCapabilities.HasTransport).ToArray();
        // SignalStrength is read only on SDK Q (29) and later; lower levels store null.
        int? signalStrength = Build.VERSION.SdkInt < BuildVersionCodes.Q ? null : networkCapabilities.SignalStrength;

        return new DroidNetworkCapabilitiesInfo(networkCapabilities.LinkDownstreamBandwidthKbps, networkCapabilities.LinkUpstreamBandwidthKbps,
            signalStrength, capabilities, transports);
    }

    public override void OnBlockedStatusChanged(Android.Net.Network network, bool blocked)
    {
        _connectivityInfoLogger.OnBlockedStatusChanged(network.NetworkHandle, blocked);
        RaiseInvalidated();
        base.OnBlockedStatusChanged(network, blocked);
    }

    private void RaiseInvalidated()
    {
        Invalidated.Raise();
    }
}
