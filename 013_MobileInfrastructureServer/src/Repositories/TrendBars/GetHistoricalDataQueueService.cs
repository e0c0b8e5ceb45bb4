/*
 * Limits how many history requests run against the server at once. LoadInQueue only wraps a
 * request in a QueuedPromise. Its Begin subscribes to the inner promise and passes it to Enqueue,
 * which creates a factory-made wrapper and queues it. StartNext moves wrappers from pending to
 * in-progress while slots are free, and each wrapper's Finished frees its slot and calls StartNext
 * again. Both collections are guarded by one lock, but Start is always called outside it.
 */
using System.Collections.Generic;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Infrastructure.Server.ChartSource.FrequencyLimit;

namespace Mobile.Infrastructure.Server.Repositories.TrendBars;

/// <summary>
/// Runs history requests in arrival order with at most a fixed number in progress at once. A
/// queued request starts when an earlier one finishes.
/// </summary>
public abstract class GetHistoricalDataQueueService<T> : IGetHistoricalDataQueueService<T> where T : PromiseResult
{
    /// <summary>
    /// Guards both _pending and _inProgress; every read or change of either collection happens
    /// under this lock.
    /// </summary>
    private readonly object _sync = new object();
    private readonly int _maxRequestCountInProgress;
    private readonly IGetHistoricalDataPromiseWrapperFactory _promiseWrapperFactory;
    private readonly Queue<IGetHistoricalDataPromiseWrapper> _pending = new Queue<IGetHistoricalDataPromiseWrapper>();
    private readonly HashSet<IGetHistoricalDataPromiseWrapper> _inProgress = new HashSet<IGetHistoricalDataPromiseWrapper>();

    protected GetHistoricalDataQueueService(int maxRequestCountInProgress,
        IGetHistoricalDataPromiseWrapperFactory promiseWrapperFactory)
    {
        _maxRequestCountInProgress = maxRequestCountInProgress;
        _promiseWrapperFactory = promiseWrapperFactory;
    }

    public IGetHistoricalDataFromServerPromise<T> LoadInQueue(IGetHistoricalDataFromServerPromise<T> promise,
        CancellationToken cancellationToken)
    {
        // Nothing is queued here; the request enters the queue only when Begin is called on the
        // returned promise.
        return new QueuedPromise(this, promise, cancellationToken);
    }

    private void Enqueue(IGetHistoricalDataFromServerPromise<T> promise, CancellationToken cancellationToken)
    {
        IGetHistoricalDataPromiseWrapper wrapper = _promiseWrapperFactory.Create(promise, cancellationToken);
        // Subscribed before queueing, so a wrapper that finishes during its own Start is still
        // seen.
        wrapper.Finished += OnWrapperFinished;

        lock (_sync)
        {
            _pending.Enqueue(wrapper);
        }

        StartNext();
    }

    private void OnWrapperFinished(IGetHistoricalDataPromiseWrapper wrapper)
    {
        // Unsubscribing here means the service keeps no reference to a finished wrapper.
        wrapper.Finished -= OnWrapperFinished;

        lock (_sync)
        {
            _inProgress.Remove(wrapper);
        }

        // The freed slot goes to the oldest pending wrapper.
        StartNext();
    }

    private void StartNext()
    {
        // The loop keeps starting wrappers until the queue is empty or every slot is taken.
        while (true)
        {
            IGetHistoricalDataPromiseWrapper next;
            lock (_sync)
            {
                // Example: with a limit of 2, a third request stays pending until one of the first
                // two raises Finished.
                if (_pending.Count == 0 || _inProgress.Count >= _maxRequestCountInProgress)
                {
                    return;
                }

                next = _pending.Dequeue();
                // The wrapper is counted as in progress before Start, so a synchronous finish can
                // remove it and free the slot.
                _inProgress.Add(next);
            }

            // Started outside the lock: a wrapper may finish synchronously and re-enter.
            next.Start();
        }
    }

    /// <summary>
    /// Stands for the queued request: Begin puts it in the queue, and it completes with the
    /// result of the wrapped request.
    /// </summary>
    private sealed class QueuedPromise : Promise<T>, IGetHistoricalDataFromServerPromise<T>
    {
        private readonly GetHistoricalDataQueueService<T> _owner;
        private readonly IGetHistoricalDataFromServerPromise<T> _promise;
        private readonly CancellationToken _cancellationToken;
        /// <summary>
        /// Makes Begin idempotent: repeated calls return the same promise and never queue the
        /// request twice.
        /// </summary>
        private bool _begun;

        public QueuedPromise(GetHistoricalDataQueueService<T> owner, IGetHistoricalDataFromServerPromise<T> promise,
            CancellationToken cancellationToken)
            : base(cancellationToken)
        {
            _owner = owner;
            _promise = promise;
            _cancellationToken = cancellationToken;
        }

        public IPromise<T> Begin()
        {
            if (!_begun)
            {
                _begun = true;
                // Subscribed before Enqueue, so a completion raised synchronously during Start is
                // not missed.
                _promise.Completed += OnPromiseCompleted;
                _owner.Enqueue(_promise, _cancellationToken);
            }

            return this;
        }

        private void OnPromiseCompleted(T result)
        {
            // Unsubscribes first, then forwards the inner result as this promise's own result.
            _promise.Completed -= OnPromiseCompleted;
            RaiseCompleted(result);
        }
    }
}
