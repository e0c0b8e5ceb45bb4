/*
 * Turns readiness, loading, update and value notifications into Tasks that callers can await. Each
 * method passes the source and a cancellation token to a subscription object and returns that
 * object's Task. An IPublicCancellationToken is unwrapped to its SystemThreadingToken first.
 * ReadyAsyncWithTimeout combines a timer-driven token with the caller's token, so either the
 * timeout or the caller can end the ready wait.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Equality;
using Mobile.Domain.Repositories;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Extensions;

public static class AsyncExtensions
{
    /// <summary>
    /// Waits for ready with no way to cancel.
    /// </summary>
    public static Task ReadyAsync(this IReadyStatusProvider readyStatusProvider) =>
        AsyncReadySubscription.WaitForReady(readyStatusProvider, CancellationToken.None);

    public static Task ReadyAsync(this IReadyStatusProvider readyStatusProvider, CancellationToken cancellationToken) => 
        AsyncReadySubscription.WaitForReady(readyStatusProvider, cancellationToken);
    
    public static Task LoadingAsync(
        this ILoadingStatusProvider loadingStatusProvider,
        IPublicCancellationToken publicCancellationToken) => 
        new AsyncLoadingSubscription(loadingStatusProvider, publicCancellationToken.SystemThreadingToken).Task;

    public static Task ReadyAsync(
        this IReadyStatusProvider readyStatusProvider,
        IPublicCancellationToken publicCancellationToken) => 
        AsyncReadySubscription.WaitForReady(readyStatusProvider, publicCancellationToken.SystemThreadingToken);

    public static async Task ReadyAsyncWithTimeout(
        this IReadyStatusProvider readyStatusProvider,
        TimeSpan timeout,
        IPublicCancellationToken publicCancellationToken)
    {
        var timeoutCancellation = new CancellationTokenSource();
        // The linked source is cancelled as soon as either parent token is cancelled. The using
        // declaration disposes it when the method ends, which unhooks it from both parents.
        using var linkedTokenSource =
            CancellationTokenSource.CreateLinkedTokenSource(timeoutCancellation.Token,
                publicCancellationToken.SystemThreadingToken);

        // The timer starts only once linking is done. For example, with a 5-second timeout, a
        // provider that is still not ready after 5 seconds has its wait cancelled through the
        // linked token.
        timeoutCancellation.CancelAfter(timeout);

        await readyStatusProvider.ReadyAsync(linkedTokenSource.Token);
    }

    public static Task UpdatedAsync(
        this INotifyUpdated notifyUpdatedItem,
        IPublicCancellationToken publicCancellationToken) => 
        new AsyncUpdatedSubscription(notifyUpdatedItem, publicCancellationToken.SystemThreadingToken).Task;

    /// <summary>
    /// Unlike the other overloads, this one passes the IPublicCancellationToken itself and does not
    /// unwrap it.
    /// </summary>
    public static Task WaitForValueAsync<T>(
        this IValueSource<T> valueSource,
        T waitingValue,
        IPublicCancellationToken cancellationToken) => 
        new ValueSourceValueSubscription<T>(valueSource, waitingValue, cancellationToken).Task;
}
