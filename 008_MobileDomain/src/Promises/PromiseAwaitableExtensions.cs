using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Promises;

public static class PromiseAwaitableExtensions
{
    /// <summary>
    /// Makes any IPromise awaitable. Awaiting a cancelled promise throws PromiseCancelledException.
    /// </summary>
    public static PromiseAwaiter<T> GetAwaiter<T>(this IPromise<T> promise)
        where T : PromiseResult
    {
        var awaiter = new PromiseAwaiter<T>(promise);
        return awaiter;
    }

    /// <summary>
    /// Turns cancellation into a null result, so callers must check for null. Other exceptions
    /// still propagate.
    /// </summary>
    public static async Task<T> HandleCancellation<T>(this IPromise<T> promise)
        where T : PromiseResult
    {
        try
        {
            return await promise;
        }
        catch (OperationCanceledException)
        {
        }

        return null;
    }
}
