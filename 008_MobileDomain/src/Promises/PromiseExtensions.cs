using System;
using System.Threading;
using Core.Tools.Timers;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.Domain.Promises;

/// <summary>
/// Handlers chained on a promise's completion. Each returns the same promise, so calls can be
/// chained; a handler added to a promise that is already completed runs at once.
/// </summary>
public static class PromiseExtensions
{
    /// <summary>
    /// Marks a promise whose result the caller does not wait for: it runs on and completes on its
    /// own, and nothing is chained on it.
    /// </summary>
    public static void IgnoreMethodResult<TResult>(this IPromise<TResult> promise)
    {
        _ = promise;
    }

    public static IPromise<TResult> OnCompleted<TResult>(this IPromise<TResult> promise, Action<TResult> onCompleted)
    {
        promise.Completed += onCompleted;
        return promise;
    }

    /// <summary>
    /// Runs the handler when the promise completes with a result whose Succeed is true.
    /// </summary>
    public static IPromise<TResult> OnSuccess<TResult>(this IPromise<TResult> promise, Action<TResult> onSuccess)
        where TResult : IPromiseResult
    {
        promise.Completed += result =>
        {
            if (result.Succeed)
            {
                onSuccess(result);
            }
        };
        return promise;
    }

    /// <summary>
    /// Runs the handler when the promise completes with a result whose Succeed is false.
    /// Cancellation is not a failure: see OnCancelled.
    /// </summary>
    public static IPromise<TResult> OnFailure<TResult>(this IPromise<TResult> promise, Action<TResult> onFailure)
        where TResult : IPromiseResult
    {
        promise.Completed += result =>
        {
            if (!result.Succeed)
            {
                onFailure(result);
            }
        };
        return promise;
    }

    public static IPromise<TResult> OnCancelled<TResult>(this IPromise<TResult> promise, Action onCancelled)
    {
        promise.Cancelled += onCancelled;
        return promise;
    }

    /// <summary>
    /// Completes the target promise with this promise's result when that result is a failure.
    /// </summary>
    public static IPromise<TResult> OnFailureComplete<TResult>(this IPromise<TResult> promise, Promise<TResult> target)
        where TResult : PromiseResult
    {
        return promise.OnFailure(target.RaiseCompleted);
    }

    /// <summary>
    /// On success, starts the next promise with the result and returns a promise of the next one's
    /// result. On failure or cancellation of this promise, the returned promise never completes,
    /// so failures are handled on this promise (OnFailure) before the call.
    /// </summary>
    public static IPromise<TNext> OnSuccessContinueWith<TResult, TNext>(this IPromise<TResult> promise,
        Func<TResult, IPromise<TNext>> continuation)
        where TResult : IPromiseResult
        where TNext : PromiseResult
    {
        var next = new Promise<TNext>(CancellationToken.None);
        promise.OnSuccess(result =>
        {
            var nextPromise = continuation(result);
            nextPromise.Completed += next.RaiseCompleted;
        });
        return next;
    }

    /// <summary>
    /// Completes the target with this promise's result, whatever it is.
    /// </summary>
    public static IPromise<TResult> Complete<TResult>(this IPromise<TResult> promise, Promise<TResult> target)
    {
        promise.Completed += target.RaiseCompleted;
        return promise;
    }

    /// <summary>
    /// A promise that completes with the converted result of this one, whatever the result is.
    /// </summary>
    public static IPromise<TNext> ConvertResult<TResult, TNext>(this IPromise<TResult> promise, Func<TResult, TNext> convert)
    {
        var next = new Promise<TNext>(CancellationToken.None);
        promise.Completed += result => next.RaiseCompleted(convert(result));
        return next;
    }

    /// <summary>
    /// A promise that completes with onSuccess or onFailure of this promise's result, chosen by
    /// its Succeed.
    /// </summary>
    public static IPromise<TNext> ConvertResult<TResult, TNext>(this IPromise<TResult> promise,
        Func<TResult, TNext> onSuccess, Func<TResult, TNext> onFailure)
        where TResult : IPromiseResult
    {
        var next = new Promise<TNext>(CancellationToken.None);
        promise.Completed += result => next.RaiseCompleted(result != null && result.Succeed ? onSuccess(result) : onFailure(result));
        return next;
    }

    /// <summary>
    /// On success, starts the next promise with the result; on failure the
    /// returned promise completes at once with what onFailure makes of the result.
    /// </summary>
    public static IPromise<TNext> ContinueWith<TResult, TNext>(this IPromise<TResult> promise,
        Func<TResult, IPromise<TNext>> onSuccess, Func<TResult, TNext> onFailure)
        where TResult : IPromiseResult
    {
        var next = new Promise<TNext>(CancellationToken.None);
        promise.Completed += result =>
        {
            if (result != null && result.Succeed)
            {
                onSuccess(result).Completed += next.RaiseCompleted;
            }
            else
            {
                next.RaiseCompleted(onFailure(result));
            }
        };
        return next;
    }

    /// <summary>
    /// Once this promise completes (with any result), starts the next one; the returned promise
    /// completes with the next one's result. Used to run promises one after another.
    /// </summary>
    public static Promise<TResult> ContinueWith<TResult>(this IPromise<TResult> promise, Func<TResult, IPromise<TResult>> continuation)
    {
        var next = new Promise<TResult>(CancellationToken.None);
        promise.Completed += result => continuation(result).Completed += next.RaiseCompleted;
        return next;
    }

    /// <summary>
    /// A promise of the same result that is cancelled when the timeout passes first (awaiting it
    /// then throws OperationCanceledException), or when this promise is cancelled.
    /// </summary>
    public static IPromise<TResult> WrapWithTimeout<TResult>(this IPromise<TResult> promise,
        IPowerConsumingMainThreadTimerFactory timerFactory, TimeSpan timeout)
    {
        var timeoutSource = new CancellationTokenSource();
        var wrapper = new Promise<TResult>(timeoutSource.Token);
        var timer = timerFactory.Create(ScheduleMode.AfterEvent);

        void Finish()
        {
            timer.Dispose();
            timeoutSource.Dispose();
        }

        timer.Interval = timeout;
        timer.Tick += () =>
        {
            timeoutSource.Cancel();
            Finish();
        };
        promise.Completed += result =>
        {
            if (wrapper.IsCompleted || timeoutSource.IsCancellationRequested)
            {
                return;
            }

            wrapper.RaiseCompleted(result);
            Finish();
        };
        promise.Cancelled += () =>
        {
            if (wrapper.IsCompleted || timeoutSource.IsCancellationRequested)
            {
                return;
            }

            timeoutSource.Cancel();
            Finish();
        };
        timer.Start();
        return wrapper;
    }
}
