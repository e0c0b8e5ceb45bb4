/*
 * Watchdog for critical requests. It counts requests that are still pending. While any are
 * pending, a 15 second request timer runs. That timer is restarted whenever the socket receives
 * bytes. When it fires, a proxy ping is sent and a 5 second ping timer starts. If that expires
 * without new bytes, the connection is dropped with DisconnectReason.Timeout. Completion of the
 * last pending request stops both timers.
 */
using System;
using Core.Container;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using JetBrains.Annotations;
using Mobile.Connection.Connection.PipelineManagement;
using Mobile.Domain.Connection;
using Mobile.Domain.Promises.Requests;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Connection.Connection.Services
{
    [Export(InstanceKind.Transient, typeof(ICriticalRequestsTimeoutService))]
    public class CriticalRequestsTimeoutService : ICriticalRequestsTimeoutService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CriticalRequestsTimeoutService));

        [NotNull] private readonly IPowerConsumingMainThreadTimer _criticalPingTimer;
        [NotNull] private readonly IPowerConsumingMainThreadTimer _criticalRequestTimer;
        [NotNull] private readonly IPipelineManager _pipelineManager;
        [NotNull] private readonly ISocketBytesReceivedEventSource _socketBytesReceivedEventSource;

        /// <summary>
        /// Example: with no bytes arriving, the ping goes out 15 s after the last activity and the
        /// disconnect happens 5 s later, 20 s in total.
        /// </summary>
        [NotNull] private readonly TimeSpan _criticalPingTimeout = 5.Seconds();
        [NotNull] private readonly TimeSpan _criticalRequestTimeout = 15.Seconds();

        [CanBeNull] private Type _criticalRequestType;
        /// <summary>
        /// Raised on each sent critical request and lowered on each completion; the timers only
        /// matter while it is above zero.
        /// </summary>
        private int _uncompletedRequestsCount;

        public CriticalRequestsTimeoutService([NotNull] IPipelineManager pipelineManager,
                                              [NotNull] IPowerConsumingMainThreadTimerFactory timerFactory,
                                              [NotNull] ISocketBytesReceivedEventSource socketBytesReceivedEventSource)
        {
            _pipelineManager = pipelineManager;
            _socketBytesReceivedEventSource = socketBytesReceivedEventSource;
            _criticalPingTimer = timerFactory.Create(OnCriticalPingTimerTick, _criticalPingTimeout, false, TimerPriority.Normal, ScheduleMode.Precise);
            _criticalRequestTimer = timerFactory.Create(OnCriticalRequestTimerTick, _criticalRequestTimeout, false, TimerPriority.Normal, ScheduleMode.Precise);
            // Any received bytes count as proof that the connection is alive.
            _socketBytesReceivedEventSource.BytesReceived += RestartTimerIfNeeded;
        }

        public void OnRequestSent(object request, IServerRequest serverRequest)
        {
            _logger.Info("New critical request is send");
            _uncompletedRequestsCount++;
            // Completion in any result, success or error, lowers the pending count.
            serverRequest.OnComplete(OnRequestCompleted);
            // If either timer is already running, a burst of requests shares one timer, and the
            // recorded type stays that of the request that started it.
            if (AreTimersStarted())
                return;

            _logger.Info("Start CriticalRequestTimer");
            _criticalRequestTimer.Start();
            // Recorded only for the log messages on timeout.
            _criticalRequestType = request.GetType();
        }

        private bool AreTimersStarted() => _criticalPingTimer.IsStarted || _criticalRequestTimer.IsStarted;

        private void RestartTimerIfNeeded()
        {
            // With no pending requests, received bytes leave the timers stopped.
            if (_uncompletedRequestsCount == 0)
                return;

            _logger.Info("Bytes were received from the socket. Restart timer");
            // Stopping both timers also cancels a running ping phase, so the cycle returns to the
            // full 15 s request timeout.
            StopTimers();
            _criticalRequestTimer.Start();
        }

        private void OnCriticalPingTimerTick()
        {
            _logger.Info("Critical ping timer tick. Disconnect");
            _logger.Error($"Ping after critical request {_criticalRequestType?.Name} timed out, disconnecting");
            _criticalPingTimer.Stop();
            // Reached only if no bytes arrived for 5 s after the ping, because received bytes
            // would have stopped this timer.
            _pipelineManager.Disconnect(DisconnectReason.Timeout);
        }

        private void OnCriticalRequestTimerTick()
        {
            _logger.Info("Critical request timer tick. Send ProtoProxyPingReq");
            _logger.Error($"Critical request {_criticalRequestType?.Name} timed out");
            _criticalRequestTimer.Stop();
            // The ping asks the server for traffic, and any reply restarts the cycle through
            // RestartTimerIfNeeded.
            _pipelineManager.SendRequest(new ProtoProxyPingReq());
            _criticalPingTimer.Start();
        }

        private void OnRequestCompleted(OperationResultArgs args)
        {
            _logger.Info("Critical request is completed");
            _uncompletedRequestsCount--;
            // Timers keep running while other critical requests are still pending.
            if (_uncompletedRequestsCount != 0)
                return;

            _logger.Info("No processing requests. Stop timers");
            StopTimers();
        }

        private void StopTimers()
        {
            if (_criticalPingTimer.IsStarted)
            {
                _criticalPingTimer.Stop();
            }

            if (_criticalRequestTimer.IsStarted)
            {
                _criticalRequestTimer.Stop();
            }
        }

        public void Dispose()
        {
            // Unsubscribes before disposing the timers, so no tick or byte event reaches a
            // disposed service.
            _socketBytesReceivedEventSource.BytesReceived -= RestartTimerIfNeeded;
            _criticalRequestTimer.Tick -= OnCriticalRequestTimerTick;
            _criticalPingTimer.Tick -= OnCriticalPingTimerTick;
            _criticalRequestTimer.Dispose();
            _criticalPingTimer.Dispose();
        }
    }
}
