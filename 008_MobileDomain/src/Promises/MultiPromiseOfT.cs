using System;
using System.Collections.Generic;
using System.Threading;

namespace Mobile.Domain.Promises;

/// <summary>
/// Completes once every inner promise has completed, with their results in the order of the list.
/// It succeeds only if every inner result succeeded. An inner promise that is cancelled makes it
/// complete as failed at once; the results not received by then are null. An empty list completes
/// as succeeded at construction.
/// </summary>
public class MultiPromise<TResult> : Promise<MultiPromiseResult<TResult>> where TResult : PromiseResult
{
    private readonly TResult[] _results;
    private int _pendingCount;

    public MultiPromise(IList<IPromise<TResult>> promises, CancellationToken cancellationToken) : base(cancellationToken)
    {
        _results = new TResult[promises.Count];
        _pendingCount = promises.Count;

        if (_pendingCount == 0)
        {
            RaiseCompleted(new MultiPromiseResult<TResult>(true, _results));
            return;
        }

        for (var index = 0; index < promises.Count; index++)
        {
            var resultIndex = index;
            promises[index].Completed += result => OnInnerCompleted(resultIndex, result);
            promises[index].Cancelled += OnInnerCancelled;
        }
    }

    private void OnInnerCompleted(int index, TResult result)
    {
        if (IsCompleted || IsCancelled)
        {
            return;
        }

        _results[index] = result;
        _pendingCount--;
        if (_pendingCount > 0)
        {
            return;
        }

        var succeed = Array.TrueForAll(_results, innerResult => innerResult.Succeed);
        RaiseCompleted(new MultiPromiseResult<TResult>(succeed, _results));
    }

    private void OnInnerCancelled()
    {
        if (IsCompleted || IsCancelled)
        {
            return;
        }

        RaiseCompleted(new MultiPromiseResult<TResult>(false, _results));
    }
}
