/*
 * Takes a function for the thread pool and returns its result wrapped in a promise.
 */
using System;

namespace Mobile.Domain.Promises
{
    public interface IBackgroundPromiseExecutor
    {
        IPromise<BackgroundPromiseResult<T>> ExecuteInThreadPool<T>(
            Func<T> action);
    }
}
