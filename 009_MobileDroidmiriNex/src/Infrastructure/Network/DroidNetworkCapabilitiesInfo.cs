/*
 * Immutable snapshot of one Android network's capabilities, as built by
 * NetworkCallbackWrapper.Translate: link bandwidths in kbps, an optional signal strength, and the
 * capabilities and transports reported as present.
 */
using System.Collections.Generic;
using Android.Net;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidNetworkCapabilitiesInfo
{
    public DroidNetworkCapabilitiesInfo(int linkDownstreamBandwidthKbps, int linkUpstreamBandwidthKbps,
        int? signalStrength, IReadOnlyCollection<NetCapability> capabilities, IReadOnlyCollection<TransportType> activeTransports)
    {
        LinkDownstreamBandwidthKbps = linkDownstreamBandwidthKbps;
        LinkUpstreamBandwidthKbps = linkUpstreamBandwidthKbps;
        SignalStrength = signalStrength;
        Capabilities = capabilities;
        ActiveTransports = activeTransports;
    }

    public int LinkDownstreamBandwidthKbps { get; }
    public int LinkUpstreamBandwidthKbps { get; }
    /// <summary>
    /// Null when Translate runs on SDK levels below Q (29), where signal strength is not read.
    /// </summary>
    public int? SignalStrength { get; }
    public IReadOnlyCollection<NetCapability> Capabilities { get; }
    public IReadOnlyCollection<TransportType> ActiveTransports { get; }
}
