/*
 * Queues history requests that were rejected for frequency limits and releases one per tick of a
 * main-thread timer while IsStarted is true. If a released retry fails with FrequencyLimit, the
 * timer interval gets longer; any other failure, or a cancel, just restarts the timer. The first
 * success raises every remaining queued retry at once and resets the interval. When the queue
 * empties, the interval resets and IsStarted goes false, so new requests go straight to the server
 * again.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

[Export(InstanceKind.Singleton, typeof(IGetBarsHistoryPromiseRetryScheduler))]
public class GetBarsHistoryPromiseRetryScheduler : IGetBarsHistoryPromiseRetryScheduler, IDisposable
{
    private readonly Queue<ScheduledRetry> _scheduledRetries = new();

    private readonly IGetRangeBarsRetryIntervalProvider _getRangeBarsRetryIntervalProvider;

    private readonly ISystemReadyMonitor _systemReadyMonitor;

    private readonly IPowerConsumingMainThreadTimer _timer;

    public GetBarsHistoryPromiseRetryScheduler(IPowerConsumingMainThreadTimerFactory powerConsumingMainThreadTimerFactory,
        IGetRangeBarsRetryIntervalProvider getRangeBarsRetryIntervalProvider, ISystemReadyMonitor systemReadyMonitor)
    {
        _getRangeBarsRetryIntervalProvider = getRangeBarsRetryIntervalProvider;
        _systemReadyMonitor = systemReadyMonitor;
        // The timer starts at the initial interval, and ScheduleRetry starts it whenever IsStarted
        // is false.
        _timer = powerConsumingMainThreadTimerFactory.Create(OnTick, getRangeBarsRetryIntervalProvider.GetInitialInterval());

        systemReadyMonitor.IsReadyChanged += OnSystemIsReadyChanged;
    }

    public IScheduledRetry ScheduleRetry()
    {
        var scheduledRetry = new ScheduledRetry();

        _scheduledRetries.Enqueue(scheduledRetry);

        // IsStarted stays true until the queue drains or a retry succeeds, so a second caller only
        // enqueues.
        if (!IsStarted)
        {
            IsStarted = true;

            _timer.Start();
        }

        return scheduledRetry;
    }

    public bool IsStarted { get; private set; }

    private void OnSystemIsReadyChanged()
    {
        // Any change in system readiness drops back to the initial interval, discarding the
        // backoff built up so far.
        _timer.Interval = _getRangeBarsRetryIntervalProvider.GetInitialInterval();
    }

    private void OnTick()
    {
        // Stopped so that at most one released retry is in flight; the failure and cancel handlers
        // restart it.
        _timer.Stop();

        if (TryExecuteNextScheduledRetry())
        {
            return;
        }

        _timer.Interval = _getRangeBarsRetryIntervalProvider.GetInitialInterval();

        IsStarted = false;
    }

    private bool TryGetNextScheduledRetry(out ScheduledRetry scheduledRetry)
    {
        // Retries cancelled while waiting are dequeued and dropped without being raised.
        while (_scheduledRetries.Count > 0)
        {
            scheduledRetry = _scheduledRetries.Dequeue();

            if (!scheduledRetry.IsCanceled)
            {
                return true;
            }
        }

        scheduledRetry = null;

        return false;
    }

    private bool TryExecuteNextScheduledRetry()
    {
        if (!TryGetNextScheduledRetry(out var scheduledRetry))
        {
            return false;
        }

        scheduledRetry.Cancelled += OnRetryCancelled;
        scheduledRetry.Succeeded += OnRetrySucceeded;
        scheduledRetry.Failed += OnRetryFailed;

        scheduledRetry.RaiseRetry();

        return true;
    }

    private void OnRetryFailed(ScheduledRetry scheduledRetry, ChartSourceErrorType chartSourceError)
    {
        UnsubscribeFromEvents(scheduledRetry);

        if (chartSourceError == ChartSourceErrorType.FrequencyLimit)
        {
            // Backoff example: 1s becomes 3s, then 5s, then 10s on each further frequency-limit
            // failure.
            _timer.Interval = _getRangeBarsRetryIntervalProvider.GetNextInterval(_timer.Interval);
        }

        if (!_timer.IsStarted)
        {
            _timer.Start();
        }
    }

    private void OnRetrySucceeded(ScheduledRetry scheduledRetry)
    {
        UnsubscribeFromEvents(scheduledRetry);

        // After a success, every queued retry that is not cancelled is raised right away, one
        // after another, without waiting for the timer.
        FlushScheduledRetries();

        _timer.Interval = _getRangeBarsRetryIntervalProvider.GetInitialInterval();

        // IsStarted goes false once the queue is empty; the timer is not restarted here.
        IsStarted = false;
    }

    private void OnRetryCancelled(ScheduledRetry scheduledRetry)
    {
        UnsubscribeFromEvents(scheduledRetry);

        if (!_timer.IsStarted)
        {
            _timer.Start();
        }
    }

    private void FlushScheduledRetries()
    {
        while (TryExecuteNextScheduledRetry())
        {
        }
    }

    private void UnsubscribeFromEvents(ScheduledRetry scheduledRetry)
    {
        scheduledRetry.Cancelled -= OnRetryCancelled;
        scheduledRetry.Failed -= OnRetryFailed;
        scheduledRetry.Succeeded -= OnRetrySucceeded;
    }

    public void Dispose()
    {
        _systemReadyMonitor.IsReadyChanged -= OnSystemIsReadyChanged;
        _timer.Dispose();
    }
}
