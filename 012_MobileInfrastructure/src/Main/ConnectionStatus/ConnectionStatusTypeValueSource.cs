/*
 * Publishes a main-thread connection status derived from network reachability and the readiness of
 * two connection managers, the server one and the CId one. The status is NotReachable with no
 * network, Connecting while the network is up but either manager is not ready, and Reachable
 * otherwise. A lost connection is not shown at once while the network or both managers are still
 * up. Instead a 5-second timer starts, and recalculation triggered by other events is held back
 * until the timer ticks or full recovery stops it. This keeps brief drops from flickering the
 * displayed status.
 */
using System;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Network;
using Mobile.Infrastructure.Server.Managers;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Main.ConnectionStatus
{
    [Export(InstanceKind.Singleton, typeof(IConnectionStatusTypeValueSource))]
    public class ConnectionStatusTypeValueSource : AbstractValueSource<ConnectionStatusType>, IConnectionStatusTypeValueSource
    {
        /// <summary>
        /// This is how long a loss is hidden before the status recalculates on the timer tick.
        /// </summary>
        private static readonly TimeSpan _connectionTimeoutInterval = 5.Seconds();
        private readonly ICIdCommunicator _cIdMainConnectionManager;
        private readonly IActiveStateMainThreadTimer _connectionAbsentTimer;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly INetworkStateProvider _networkStateProvider;
        private readonly IServerConnectionManager _serverConnectionManager;

        /// <summary>
        /// While true, calls routed through InvalidateIfConnectionAbsentTimerNotStarted do nothing,
        /// which freezes the shown value until the timer ticks or recovery stops it.
        /// </summary>
        private bool _connectionAbsentTimerStarted;

        private ConnectionStatusType _value;

        public ConnectionStatusTypeValueSource(
            IServerConnectionManager serverConnectionManager,
            ICIdCommunicator cIdMainConnectionManager,
            INetworkStateProvider networkStateProvider,
            IActiveStateMainThreadTimerFactory activeStateTimerFactory,
            IMainThreadDispatcher mainThreadDispatcher) :
            base(ThreadKind.Main)
        {
            _serverConnectionManager = serverConnectionManager;
            _cIdMainConnectionManager = cIdMainConnectionManager;
            _networkStateProvider = networkStateProvider;
            _mainThreadDispatcher = mainThreadDispatcher;

            _serverConnectionManager.Ready += OnServerOrCidConnectionManagerReady;
            _serverConnectionManager.NotReady += OnServerOrCidConnectionManagerNotReady;

            _networkStateProvider.Changed += OnNetworkStateProviderChanged;

            _cIdMainConnectionManager.Ready += OnServerOrCidConnectionManagerReady;
            _cIdMainConnectionManager.NotReady += OnServerOrCidConnectionManagerNotReady;

            _connectionAbsentTimer = activeStateTimerFactory.CreateActiveStateMainThreadTimer(OnTimerTick, _connectionTimeoutInterval);

            // Connecting is the initial value. The real value is computed by dispatching
            // Invalidate to the main thread, the thread the base was created for.
            _value = ConnectionStatusType.Connecting;
            InitializeAsync();
        }

        public override ConnectionStatusType Value => _value;

        private async void InitializeAsync()
        {
            await _mainThreadDispatcher.ExecuteAsync(Invalidate, nameof(InitializeAsync));
        }

        private bool IsNetworkPresented()
        {
            return _networkStateProvider.NetworkState != NetworkState.NotReachable;
        }

        private bool HasConnectionToServers()
        {
            return _serverConnectionManager.IsReady && _cIdMainConnectionManager.IsReady;
        }

        /// <summary>
        /// The value is recomputed before the base raises its change, so listeners read the new
        /// status.
        /// </summary>
        protected override void Invalidate()
        {
            _value = CalculateValue();
            base.Invalidate();
        }

        private void OnServerOrCidConnectionManagerNotReady()
        {
            TryToStartConnectionAbsentTimerOrInvalidateIfPossible();
        }

        private void TryToStartConnectionAbsentTimerOrInvalidateIfPossible()
        {
            // For example, if the server manager drops while the network is reachable, the timer
            // starts and the status stays Reachable. After 5 seconds, if nothing has recovered,
            // the tick recomputes it to Connecting.
            if (HasConnectionToServers() || IsNetworkPresented())
                StartConnectionAbsentTimer();
            else
                InvalidateIfConnectionAbsentTimerNotStarted();
        }

        private void InvalidateIfConnectionAbsentTimerNotStarted()
        {
            if (!_connectionAbsentTimerStarted)
                Invalidate();
        }

        private void StartConnectionAbsentTimer()
        {
            _connectionAbsentTimerStarted = true;
            _connectionAbsentTimer.Start();
        }

        private void OnNetworkStateProviderChanged()
        {
            if (IsNetworkPresented())
                TryToStopConnectionAbsentTimerAndInvalidateIfPossible();
            else
                TryToStartConnectionAbsentTimerOrInvalidateIfPossible();
        }

        private void TryToStopConnectionAbsentTimerAndInvalidateIfPossible()
        {
            // Recovery needs both managers ready and the network present. A partial recovery only
            // recalculates when no timer is holding the value.
            if (HasConnectionToServers() && IsNetworkPresented())
                StopConnectionAbsentTimerAndInvalidate();
            else
                InvalidateIfConnectionAbsentTimerNotStarted();
        }

        private void StopConnectionAbsentTimerAndInvalidate()
        {
            _connectionAbsentTimer.Stop();
            _connectionAbsentTimerStarted = false;
            Invalidate();
        }

        private void OnServerOrCidConnectionManagerReady()
        {
            TryToStopConnectionAbsentTimerAndInvalidateIfPossible();
        }

        /// <summary>
        /// The tick clears the hold and recomputes from the current state, whatever it is.
        /// </summary>
        private void OnTimerTick()
        {
            StopConnectionAbsentTimerAndInvalidate();
        }

        private ConnectionStatusType CalculateValue()
        {
            // The network is checked first, so losing it outranks manager readiness.
            if (!IsNetworkPresented())
                return ConnectionStatusType.NotReachable;

            if (!HasConnectionToServers())
                return ConnectionStatusType.Connecting;

            return ConnectionStatusType.Reachable;
        }

        public void Dispose()
        {
            // The handlers added in the constructor and the timer's tick handler are detached
            // here.
            _serverConnectionManager.Ready -= OnServerOrCidConnectionManagerReady;
            _serverConnectionManager.NotReady -= OnServerOrCidConnectionManagerNotReady;

            _networkStateProvider.Changed -= OnNetworkStateProviderChanged;

            _cIdMainConnectionManager.Ready -= OnServerOrCidConnectionManagerReady;
            _cIdMainConnectionManager.NotReady -= OnServerOrCidConnectionManagerNotReady;

            _connectionAbsentTimer.Tick -= OnTimerTick;
        }
    }
}
