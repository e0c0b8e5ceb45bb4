/*
 * Wraps a history bars request so that a frequency-limit rejection is retried through the shared
 * scheduler instead of completing with an error. Each attempt creates a fresh inner promise from
 * the factory. A success completes this promise and reports success to the scheduler; a
 * frequency-limit failure queues another retry; any other failure completes with that error.
 * Cleanup cancels a pending retry so the scheduler skips it or moves past it.
 */
using System.Threading;
using Core.Tools.Extensions;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.RangeBars;
using Mobile.Infrastructure.Server.Repositories.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

public class GetHistoryBarsExecutablePromiseWithRetry<T> : Promise<ChartSourceWithLiveDataPromiseResult<T>>, IGetHistoricalDataFromServerPromise<ChartSourceWithLiveDataPromiseResult<T>>
{
    private readonly IGetBarsHistoryPromiseRetryScheduler _getBarsHistoryPromiseRetryScheduler;

    private readonly IGetHistoryBarsPromiseFactory<T> _wrappedPromiseFactory;

    private IScheduledRetry _scheduledRetry;

    private IPromise<ChartSourceWithLiveDataPromiseResult<T>> _wrappedPromise;

    public GetHistoryBarsExecutablePromiseWithRetry(CancellationToken cancellationToken,
        IGetHistoryBarsPromiseFactory<T> wrappedPromiseFactory,
        IGetBarsHistoryPromiseRetryScheduler getBarsHistoryPromiseRetryScheduler)
        : base(cancellationToken)
    {
        _wrappedPromiseFactory = wrappedPromiseFactory;
        _getBarsHistoryPromiseRetryScheduler = getBarsHistoryPromiseRetryScheduler;
    }

    public IPromise<ChartSourceWithLiveDataPromiseResult<T>> Begin()
    {
        // While the scheduler is working through a backlog, a new request joins the queue instead
        // of going to the server.
        if (_getBarsHistoryPromiseRetryScheduler.IsStarted)
        {
            ScheduleRetry();
        }
        else
        {
            CreateWrappedPromise();
        }

        return this;
    }

    private void CreateWrappedPromise()
    {
        _wrappedPromise = _wrappedPromiseFactory.Create();
        _wrappedPromise.Completed += OnWrappedPromiseCompleted;
    }

    private void OnWrappedPromiseCompleted(ChartSourceWithLiveDataPromiseResult<T> result)
    {
        _wrappedPromise.Completed -= OnWrappedPromiseCompleted;

        if (result.Succeed)
        {
            // Null on a first attempt made directly from Begin; it is set only when this attempt
            // came from a scheduled retry.
            _scheduledRetry?.SignalSucceeded();
            _scheduledRetry = null;

            RaiseCompleted(result);
        }
        else
        {
            _scheduledRetry?.SignalFailed(result.Error.NotNull());
            _scheduledRetry = null;

            if (result.Error == ChartSourceErrorType.FrequencyLimit)
            {
                // A direct first attempt that hits the limit also lands here, which starts the
                // scheduler.
                ScheduleRetry();
            }
            else
            {
                RaiseCompleted(result);
            }
        }
    }

    private void ScheduleRetry()
    {
        _scheduledRetry = _getBarsHistoryPromiseRetryScheduler.ScheduleRetry();
        _scheduledRetry.Retry += Retry;
    }

    private void Retry()
    {
        if (_scheduledRetry != null)
        {
            // Detaches before the new attempt starts; _scheduledRetry still holds the handle so
            // the attempt's outcome can be signalled back to the scheduler.
            _scheduledRetry.Retry -= Retry;
        }

        CreateWrappedPromise();
    }

    protected override void OnCancelled()
    {
        if (_wrappedPromise != null)
        {
            _wrappedPromise.Completed -= OnWrappedPromiseCompleted;
        }

        base.OnCancelled();
    }

    protected override void Cleanup()
    {
        CancelScheduledRetryIfNeeded();

        base.Cleanup();
    }

    private void CancelScheduledRetryIfNeeded()
    {
        if (_scheduledRetry != null)
        {
            _scheduledRetry.Retry -= Retry;
            // Marks the retry cancelled, so a queued one is skipped. It also raises Cancelled,
            // which restarts the scheduler's timer if this retry was in flight.
            _scheduledRetry.Cancel();
        }

        _scheduledRetry = null;
    }
}
