/*
 * Pings a fixed list of known server addresses from time to time and keeps the latest results, or
 * the latest failure, for callers to read. The timer interval starts at 15 seconds and becomes 30
 * minutes after the first tick, and each tick starts the singular Refresh operation. ForceRefresh
 * starts Refresh on demand, but at most once every five minutes and never while a refresh is
 * running. Refresh skips when there is no network, runs the pings through the task factory, and
 * stores them with start and end times. Losing the network cancels the operation, and if the app
 * is inactive at construction the timer waits for the first foreground activation.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Services;
using Core.Tools.Tasks;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;
using Mobile.Domain.Async;
using Mobile.Domain.Network;
using Mobile.Domain.Time;
using Mobile.Infrastructure.Application.States;

namespace Mobile.Infrastructure.Network.Ping
{
    [Core.Container.Export(InstanceKind.Singleton, typeof(IKnownServersPingMonitor))]
    public class KnownServersPingMonitor: IKnownServersPingMonitor
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(KnownServersPingMonitor));
        public static readonly TimeSpan PingPeriod = 30.Minutes();
        public static readonly TimeSpan InitialPingDelay = 15.Seconds();
        /// <summary>
        /// This is the minimum gap between two forced refreshes; each timer tick clears the
        /// throttle.
        /// </summary>
        public static readonly TimeSpan MaxForceRefreshRepeatTimeSpan = 5.Minutes();
        /// <summary>
        /// Each address is pinged this many times, and each attempt waits up to PingAttemptTimeout.
        /// </summary>
        public const int PingAttempts = 5;
        public static readonly TimeSpan PingAttemptTimeout = 5.Seconds();
        private readonly ICustomPingService _customPingService;
        private readonly IForegroundApplicationState _foregroundApplicationState;
        /// <summary>
        /// The address list is obtained once, in the constructor.
        /// </summary>
        private readonly IReadOnlyCollection<string> _ipAddresses;
        private readonly ILocalTimeService _localTimeService;
        private readonly INetworkStateProvider _networkStateProvider;
        private readonly ITaskFactory _taskFactory;
        private readonly IActiveStateMainThreadTimer _timer;
        private readonly ISingularAsyncOperation _updateOperation;
        /// <summary>
        /// Holds the time of the last forced refresh, used for throttling. It is null before any
        /// forced refresh and after each timer tick.
        /// </summary>
        private DateTime? _forceRefreshTime;
        /// <summary>
        /// Guards both ForceRefresh and Refresh against overlapping runs. It is set and cleared
        /// only inside Refresh.
        /// </summary>
        private bool _isRefreshing;
        /// <summary>
        /// Keeps the last failure that was not a cancellation. A later successful refresh does not
        /// clear it.
        /// </summary>
        private Exception _lastException;
        private KnownServersPingResult? _lastResults;

        public KnownServersPingMonitor(ICustomPingService customPingService, IKnownServersListProvider knownServersListProvider,
            IForegroundApplicationState foregroundApplicationState, IActiveStateMainThreadTimerFactory activeStateMainThreadTimerFactory,
            ILocalTimeService localTimeService, INetworkStateProvider networkStateProvider, ISingularAsyncOperationFactory singularAsyncOperationFactory,
            ITaskFactory taskFactory)
        {
            _customPingService = customPingService;
            _foregroundApplicationState = foregroundApplicationState;
            _localTimeService = localTimeService;
            _networkStateProvider = networkStateProvider;
            _taskFactory = taskFactory;

            _networkStateProvider.Changed += NetworkStateProviderChanged;

            _ipAddresses = knownServersListProvider.GetList();
            _timer = activeStateMainThreadTimerFactory.Create(ScheduleMode.Since);
            _timer.Tick += OnTimerTick;
            // The first interval is the short initial delay, and OnTimerTick switches it to
            // PingPeriod.
            _timer.Interval = InitialPingDelay;
            _updateOperation = singularAsyncOperationFactory.Create("KnownServersPingMonitor", Refresh);
            // When the app is already in the foreground, the timer starts at once and no
            // activation handler is attached.
            if (_foregroundApplicationState.IsActive)
            {
                Activate();
            }
            else
            {
                _foregroundApplicationState.Activated += OnForegroundApplicationStateActivated;
            }
        }

        public void ForceRefresh()
        {
            if (_isRefreshing)
            {
                _logger.Info("Force refreshed skipped. Already refreshing.");
                return;
            }
            // For example, a forced refresh at 12:00 blocks another at 12:03, because 12:00 plus
            // five minutes is later than 12:03. A call at 12:05 or after goes through.
            if (_forceRefreshTime is {} previousForceRefreshDateTime &&
                previousForceRefreshDateTime.Add(MaxForceRefreshRepeatTimeSpan) > _localTimeService.LocalUtcNow)
            {
                _logger.Info("Force refreshed skipped. Too many attempts.");
                return;
            }
            _timer.Stop();
            _timer.Start();

            _forceRefreshTime = _localTimeService.LocalUtcNow;
            StartRefresh();
        }

        public KnownServersPingResult? TryGetLastResults()
        {
            return _lastResults;
        }

        public Exception? TryGetLastException()
        {
            return _lastException;
        }

        private void NetworkStateProviderChanged()
        {
            // Only a change to no network cancels the run; other state changes leave a running
            // ping alone.
            if (_networkStateProvider.NetworkState == NetworkState.None)
            {
                _logger.Info("Stopping");
                _updateOperation.Cancel();
            }
        }

        private void OnTimerTick()
        {
            // Every tick keeps the 30-minute period from now on and clears the force-refresh
            // throttle, so a forced refresh right after a periodic one is allowed.
            _timer.Interval = PingPeriod;
            _forceRefreshTime = null;
            StartRefresh();
        }

        private void StartRefresh()
        {
            _updateOperation.Start();
        }

        private async Task Refresh(IPublicCancellationToken token)
        {
            if (_networkStateProvider.NetworkState == NetworkState.None)
            {
                _logger.Info("Disconnected from network. Skip ping");
                return;
            }
            // When a refresh is already running, this returns without touching the stored results
            // or the last exception.
            if (_isRefreshing)
            {
                return;
            }
            _isRefreshing = true;
            // The start time is taken before the pings, so the stored result covers the whole run.
            var startTime = _localTimeService.LocalUtcNow;
            try
            {
                // The same token goes to PingEachAsync and, as its system token, to the task run
                // itself.
                var result = await _taskFactory.TaskRun((() => _customPingService.PingEachAsync(_ipAddresses, PingAttempts, PingAttemptTimeout, token)),token.SystemThreadingToken);
                _lastResults = new KnownServersPingResult(startTime, _localTimeService.LocalUtcNow, result);
            
            }
            catch(OperationCanceledException)
            {
            }
            catch(Exception e)
            {
                // Cancellation is swallowed above without changing any stored state. Other
                // failures are stored and logged, and _lastResults keeps the previous successful
                // run.
                _lastException = e;
                _logger.Info(e, "Exception during ping");
            }
            finally
            {
                // The flag is cleared in every outcome, so later ticks and forced refreshes can
                // run.
                _isRefreshing = false;
            }
        }
        
        private void OnForegroundApplicationStateActivated()
        {
            Activate();
        }

        /// <summary>
        /// The activation handler is removed before the timer starts, so it acts only once and
        /// later activations do not restart the timer.
        /// </summary>
        private void Activate()
        {
            UnsubscribeFromActiveState();
            _timer.Start();
        }

        private void UnsubscribeFromActiveState()
        {
            _foregroundApplicationState.Activated -= OnForegroundApplicationStateActivated;
        }

        /// <summary>
        /// Unsubscribing again here has no effect when Activate has already removed the handler.
        /// </summary>
        public void Dispose()
        {
            _timer.Tick -= OnTimerTick;
            _networkStateProvider.Changed -= NetworkStateProviderChanged;
            _updateOperation.Dispose();
            UnsubscribeFromActiveState();
            _timer.Dispose();
        }

    }
    
    /// <summary>
    /// Holds one refresh as an immutable value: its local UTC start and end times and the ping
    /// results it produced.
    /// </summary>
    public readonly struct KnownServersPingResult
    {
        public KnownServersPingResult(DateTime startTimeLocalUtc, DateTime endTimeLocalUtc, IReadOnlyCollection<CustomPingResult> serversPingResults)
        {
            StartTimeLocalUtc = startTimeLocalUtc;
            EndTimeLocalUtc = endTimeLocalUtc;
            ServersPingResults = serversPingResults;
        }
        public DateTime StartTimeLocalUtc { get; }
        public DateTime EndTimeLocalUtc { get; }
        public IReadOnlyCollection<CustomPingResult> ServersPingResults { get; }
    }
}
