/*
 * Writes one info log line per network callback event, prefixed with the network handle, and turns
 * capability and link details into readable text.
 */
using Core.Tools.Application.Instrumentation.Log;

namespace Mobile.Droid.miriNex.Infrastructure.Network;

public class DroidConnectivityInfoLogger : IDroidConnectivityInfoLogger
{
    /// <summary>
    /// One static logger, shared by every instance and named after the class.
    /// </summary>
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidConnectivityInfoLogger));

    public void OnAvailable(long networkHandle) => _logger.Info($"Network {networkHandle} available");

    public void OnLosing(long networkHandle, int maxMsToLive) => _logger.Info($"Network {networkHandle} losing, {maxMsToLive} ms to live");

    public void OnLost(long networkHandle) => _logger.Info($"Network {networkHandle} lost");

    public void OnUnavailable() => _logger.Info("No network available");

    /// <summary>
    /// A null signal strength prints n/a. Capabilities and transports are comma-joined inside
    /// brackets, so an empty list prints [].
    /// </summary>
    public void OnCapabilitiesChanged(long networkHandle, DroidNetworkCapabilitiesInfo capabilities)
        => _logger.Info($"Network {networkHandle} capabilities: down {capabilities.LinkDownstreamBandwidthKbps} kbps, up {capabilities.LinkUpstreamBandwidthKbps} kbps, "
            + $"signal {capabilities.SignalStrength?.ToString() ?? "n/a"}, capabilities [{string.Join(", ", capabilities.Capabilities)}], "
            + $"transports [{string.Join(", ", capabilities.ActiveTransports)}]");

    public void OnLinkPropertiesChanged(long networkHandle, DroidNetworkLinkInfo linkInfo)
        => _logger.Info($"Network {networkHandle} link: interface {linkInfo.InterfaceName}");

    public void OnBlockedStatusChanged(long networkHandle, bool blocked) => _logger.Info($"Network {networkHandle} blocked: {blocked}");
}
