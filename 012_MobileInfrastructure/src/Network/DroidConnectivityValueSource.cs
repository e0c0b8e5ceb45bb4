/*
 * Keeps the latest ConnectionState for the main thread and announces each change through
 * Invalidated. The value is recomputed from IConnectivity whenever the platform reports a
 * connectivity change or the application comes to the foreground, and once in the constructor if
 * the application is already active. Each recompute stores the new snapshot first and only then
 * queues Invalidate on the main dispatcher, so listeners that read Value see the new state.
 */
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Application.States;

namespace Mobile.Infrastructure.Network
{
    public sealed class DroidConnectivityValueSource : AbstractValueSource<ConnectionState>,
        IConnectivityMainThreadValueSource
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger($"{nameof(DroidConnectivityValueSource)}");

        private readonly IConnectivity _connectivity;
        private readonly IForegroundApplicationState _foregroundApplicationState;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;

        private ConnectionState _value;

        public DroidConnectivityValueSource(
            IConnectivity connectivity,
            IForegroundApplicationState foregroundApplicationState,
            IMainThreadDispatcher mainThreadDispatcher
        ) : base(ThreadKind.Undefined)
        {
            ThreadAssert.IsMain();
            
            // Until the first UpdateValue runs, Value reports no access, no profiles and Unset.
            _value = new ConnectionState(false, Array.Empty<ConnectionProfile>(), ProtocolType.Unset);

            _connectivity = connectivity;
            _foregroundApplicationState = foregroundApplicationState;
            _mainThreadDispatcher = mainThreadDispatcher;

            _connectivity.ConnectivityChangedInUIThread += OnConnectivityChangedInUIThread;
            _foregroundApplicationState.Activated += OnForegroundApplicationStateActivated;

            // Activated is subscribed before this check, so an already active application gets its
            // first value here instead of waiting for the next activation.
            if (_foregroundApplicationState.IsActive)
            {
                OnForegroundApplicationStateActivated();
            }
        }

        public override ConnectionState Value => _value;

        private void OnForegroundApplicationStateActivated()
        {
            UpdateValue();
        }

        private void OnConnectivityChangedInUIThread(ConnectionState args)
        {
            // The event argument is ignored; the state is re-read from _connectivity, so both
            // triggers produce the same result.
            UpdateValue();
        }

        private void RaiseInvalidatedInMainThread()
        {
            _mainThreadDispatcher.ExecuteAsync(Invalidate, $"{nameof(DroidConnectivityValueSource)}.{nameof(Invalidate)}",
                DispatcherPriority.High,
                PublicCancellationToken.None);
        }

        private void UpdateValue()
        {
            var newValue = new ConnectionState(
                HasInternetAccess: _connectivity.HasInternetAccess,
                ConnectionProfiles: _connectivity.ConnectionProfiles.ToArray(),
                ProtocolType.Unset
            );

            _logger.Info($"Calculated: [{newValue.FormatForLog()}]");

            _value = newValue;

            RaiseInvalidatedInMainThread();
        }

        public void Dispose()
        {
            _connectivity.ConnectivityChangedInUIThread -= OnConnectivityChangedInUIThread;
            _foregroundApplicationState.Activated -= OnForegroundApplicationStateActivated;
        }
    }
}
