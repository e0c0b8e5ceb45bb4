/*
 * One pending retry: Retry asks the owner to try again, and the owner ends it with Cancel,
 * SignalSucceeded or SignalFailed, each with its own event.
 */
using System;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars;

public interface IScheduledRetry
{
    event Action Retry;

    event Action<ScheduledRetry> Cancelled;

    event Action<ScheduledRetry> Succeeded;

    event Action<ScheduledRetry, ChartSourceErrorType> Failed;

    bool IsCanceled { get; }

    void Cancel();

    void SignalSucceeded();

    void SignalFailed(ChartSourceErrorType error);
}
