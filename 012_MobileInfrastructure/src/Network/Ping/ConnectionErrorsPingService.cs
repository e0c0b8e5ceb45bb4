/*
 * Limits known-server ping refreshes triggered by login errors of the main connection to about one
 * per minute. The first error refreshes at once and starts the timer. Later errors only set a
 * flag, and the next tick consumes it with one refresh. A tick with no new error stops the timer
 * until the next error.
 */
using System;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Domain.Connection;
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.ActiveStateMainThreadTimer;

namespace Mobile.Infrastructure.Network.Ping
{
    [Export(InstanceKind.Shared, typeof(IConnectionErrorsPingService))]
    public class ConnectionErrorsPingService : IConnectionErrorsPingService
    {
        public static readonly TimeSpan PingInterval = 1.Minute();

        private readonly ICIdMainConnectionStatusProvider _cIdMainConnectionStatusProvider;
        private readonly IKnownServersPingMonitor _knownServersPingMonitor;
        private readonly IActiveStateMainThreadTimer _timer;

        /// <summary>
        /// Set by errors that arrive while the timer runs, and cleared by each tick that refreshes.
        /// </summary>
        private bool _receivedConnectionError;

        public ConnectionErrorsPingService(
            [NotNull] ICIdMainConnectionStatusProvider cIdMainConnectionStatusProvider,
            [NotNull] IKnownServersPingMonitor knownServersPingMonitor,
            [NotNull] IActiveStateMainThreadTimerFactory timerFactory
        )
        {
            _cIdMainConnectionStatusProvider = cIdMainConnectionStatusProvider;
            _knownServersPingMonitor = knownServersPingMonitor;
            _timer = timerFactory.Create(ScheduleMode.Wait);
            _timer.Interval = PingInterval;
            _timer.Tick += OnTimerTick;

            _cIdMainConnectionStatusProvider.LoginError += OnCidLoginError;
        }

        private void OnCidLoginError(Error obj)
        {
            if (_timer.IsStarted)
            {
                _receivedConnectionError = true;
            }
            else
            {
                _knownServersPingMonitor.ForceRefresh();
                _timer.Start();
            }
        }

        /// <summary>
        /// Example: errors at 0:00, 0:20 and 0:40 give one refresh at 0:00 and one at the tick near
        /// 1:00; with no error before the following tick, the timer stops.
        /// </summary>
        private void OnTimerTick()
        {
            if (_receivedConnectionError)
            {
                _knownServersPingMonitor.ForceRefresh();
                _receivedConnectionError = false;
            }
            else
            {
                _timer.Stop();
            }
        }

        public void Dispose()
        {
            _timer.Tick -= OnTimerTick;
            _cIdMainConnectionStatusProvider.LoginError -= OnCidLoginError;
            _timer.Dispose();
        }
    }
}
