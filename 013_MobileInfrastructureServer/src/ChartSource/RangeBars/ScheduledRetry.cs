/*
 * Handle shared by one retrying promise and the scheduler. The scheduler raises Retry to start an
 * attempt, and the promise reports the outcome through Cancel, SignalSucceeded or SignalFailed.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars;

public class ScheduledRetry : IScheduledRetry
{
    public bool IsCanceled { get; private set; }

    public event Action Retry;

    public event Action<ScheduledRetry> Cancelled;

    public event Action<ScheduledRetry> Succeeded;

    public event Action<ScheduledRetry, ChartSourceErrorType> Failed;

    public void Cancel()
    {
        // Set before raising so the scheduler's queue scan skips this retry.
        IsCanceled = true;

        Cancelled?.Raise(this);
    }

    public void SignalSucceeded()
    {
        Succeeded?.Raise(this);
    }

    public void SignalFailed(ChartSourceErrorType error)
    {
        Failed?.Raise(this, error);
    }

    public void RaiseRetry()
    {
        Retry?.Raise();
    }
}
