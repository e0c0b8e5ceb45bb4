/*
 * Tells listeners whether a connection may be opened, based on the network state reported by
 * INetworkStateProvider. The constructor subscribes to the provider's Changed event, and each
 * change raises AllowanceChanged. Subclasses can override IsConnectionAllowed and call
 * RaiseAvailabilityChanged when their own conditions change. Dispose removes the subscription.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Network;
using Mobile.Infrastructure.Server.Connections;

namespace Mobile.Infrastructure.Connection {
    public abstract class ConnectionAllowanceServiceBase : IConnectionAllowanceService, IDisposable {
        private readonly INetworkStateProvider _networkStateProvider;

        protected ConnectionAllowanceServiceBase(INetworkStateProvider networkStateProvider) {
            _networkStateProvider = networkStateProvider;

            _networkStateProvider.Changed += OnNetworkStateChanged;
        }

        /// <summary>
        /// By default a connection is allowed for any network state except None. Overrides can add
        /// further conditions on top of this.
        /// </summary>
        public virtual bool IsConnectionAllowed => _networkStateProvider.NetworkState != NetworkState.None;

        /// <summary>
        /// The event carries no data, so listeners must read IsConnectionAllowed again to learn the
        /// new value.
        /// </summary>
        public event Action AllowanceChanged;

        private void OnNetworkStateChanged() {
            RaiseAvailabilityChanged();
        }

        protected void RaiseAvailabilityChanged() {
            AllowanceChanged.Raise();
        }

        public virtual void Dispose() {
            _networkStateProvider.Changed -= OnNetworkStateChanged;
        }
    }
}
