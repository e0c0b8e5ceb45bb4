/*
 * Supplies the wait between trading connection attempts, chosen from the current network
 * reachability.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.Domain.Network;

namespace Mobile.Domain.Connection
{
    [Export(InstanceKind.SingleInstance, typeof(ITradingConnectionDelayProvider))]
    public class TradingConnectionDelayProvider : ITradingConnectionDelayProvider
    {
        private readonly INetworkStateProvider _networkStateProvider;

        public TradingConnectionDelayProvider(INetworkStateProvider networkStateProvider)
        {
            _networkStateProvider = networkStateProvider;
        }

        public System.TimeSpan GetDelayBetweenAttempts()
        {
            // Only NotReachable selects the longer delay; every other network state takes the
            // shorter one. E.g. NotReachable gives 1 second, anything else 0.5 seconds.
            var isUnknownNetworkType = _networkStateProvider.NetworkState == NetworkState.NotReachable;
            var delay = isUnknownNetworkType ? 1.Seconds() : .5.Seconds();
            return delay;
        }
    }
}
