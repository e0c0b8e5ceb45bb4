using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Connection;
using Mobile.Domain.Network;
using Mobile.Infrastructure.Server.Reconnect;

namespace Mobile.Infrastructure.Connection
{
    /// <summary>
    /// Reconnects when the device's network comes back or switches between Wi-Fi and mobile data,
    /// since the open sockets belong to the network that was left.
    /// </summary>
    [Export(InstanceKind.Singleton)]
    public class MobileNetworkStateReconnectionSupervisor : IDisposable
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(MobileNetworkStateReconnectionSupervisor));

        private readonly INetworkStateProvider _networkStateProvider;
        private readonly IReconnectionService _reconnectionService;
        private NetworkState _lastState;

        public MobileNetworkStateReconnectionSupervisor(INetworkStateProvider networkStateProvider, IReconnectionService reconnectionService)
        {
            _networkStateProvider = networkStateProvider;
            _reconnectionService = reconnectionService;
            _lastState = networkStateProvider.NetworkState;
            _networkStateProvider.Changed += OnNetworkStateChanged;
        }

        private void OnNetworkStateChanged()
        {
            var state = _networkStateProvider.NetworkState;
            var previous = _lastState;
            _lastState = state;

            if (state == previous)
            {
                return;
            }

            _logger.Info($"Network state changed from {previous} to {state}");

            if (state == NetworkState.Disconnected)
            {
                // Nothing can be reached now; the reconnection waits for a network.
                return;
            }

            _reconnectionService.Reconnect(DisconnectReason.NetworkStateChanged);
        }

        public void Dispose()
        {
            _networkStateProvider.Changed -= OnNetworkStateChanged;
        }
    }
}
