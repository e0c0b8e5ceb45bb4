using System;
using System.Threading;

namespace Mobile.Domain.Promises;

public static class PromiseCancellationExtensions
{
    /// <summary>
    /// A promise that completes with the original result, or is cancelled when the token is
    /// cancelled first. The original promise itself is not cancelled.
    /// </summary>
#pragma warning disable CS0618
    public static IPromise<TResult> WithCancellation<TResult>(this IPromise<TResult> promise,
        CancellationToken cancellationToken) where TResult : IPromiseResult =>
        new PromiseCancellationWrapper<TResult>(promise, cancellationToken);
#pragma warning restore CS0618
}
