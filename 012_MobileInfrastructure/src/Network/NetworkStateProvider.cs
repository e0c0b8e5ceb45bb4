/*
 * Turns ConnectionState snapshots from the main-thread value source into a NetworkState, and
 * raises Changed only when that state or the protocol type differs from the last stored pair. Each
 * Invalidated notification re-reads Value, classifies it and updates both properties before
 * raising, so handlers see the new NetworkState.
 */
using System.Linq;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading.Asserts;
using JetBrains.Annotations;
using Mobile.Domain.Network;

namespace Mobile.Infrastructure.Network
{
    [Export(InstanceKind.Shared, typeof(INetworkStateProvider))]
    public sealed class NetworkStateProvider : INetworkStateProvider
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger($"{nameof(NetworkStateProvider)}");
        
        private readonly IConnectivityMainThreadValueSource _connectivityValueSource;

        public NetworkStateProvider([NotNull] IConnectivityMainThreadValueSource connectivityValueSource)
        {
            ThreadAssert.IsMain();
            
            _connectivityValueSource = connectivityValueSource;
            _connectivityValueSource.Invalidated += OnConnectivityInvalidated;
            // The first comparison is against the default values of both properties, and no
            // Changed handler can be attached yet.
            OnConnectivityInvalidated();
        }

        public event System.Action Changed;

        public NetworkState NetworkState { get; private set; }

        private ProtocolType ProtocolType { get; set; }

        private void OnConnectivityInvalidated()
        {
            var (networkState, protocolType) = CalculateNetworkState(_connectivityValueSource.Value);

            // Repeated invalidations with identical results stop here, so Changed does not fire
            // for snapshot changes that keep the same classification, such as a profile list going
            // from Wifi alone to Wifi plus Cellular.
            if (networkState == NetworkState && ProtocolType == protocolType)
            {
                _logger.Info($"NetworkState is the same ({networkState}). Skip it");
                return;
            }

            _logger.Info($"Change networkState to: {networkState}");

            NetworkState = networkState;
            ProtocolType = protocolType;

            _logger.Info($"Raise {nameof(Changed)}");
            Changed.Raise();
        }

        private static (NetworkState networkState, ProtocolType protocolType) CalculateNetworkState(
            ConnectionState state
        )
        {
            if (!state.HasInternetAccess)
            {
                return (networkState: NetworkState.NotConnected, ProtocolType.Unset);
            }

            // All returns true for an empty profile list, so internet access with no reported
            // profiles counts as GprsSocketsOnly; any non-cellular profile makes the state Wifi.
            return state.ConnectionProfiles.All(profile => profile == ConnectionProfile.Cellular)
                ? (networkState: NetworkState.GprsSocketsOnly, state.ProtocolType)
                : (networkState: NetworkState.Wifi, state.ProtocolType);
        }

        public void Dispose()
        {
            _connectivityValueSource.Invalidated -= OnConnectivityInvalidated;
        }
    }
}
