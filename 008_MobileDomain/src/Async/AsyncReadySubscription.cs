/*
 * Gives a task that waits until a ready-status provider reports ready. The static WaitForReady
 * returns at once for a token that is already canceled or a provider that is already ready, and
 * otherwise builds a private subscription. That subscription listens to IsReadyChanged and to the
 * token, and whichever fires first settles the task and detaches both.
 */
using Mobile.Domain.Application.Ready;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Domain.Async;

public class AsyncReadySubscription
{
    private readonly CancellationTokenRegistration _cancellationTokenRegistration;
    private readonly IReadyStatusProvider _readyStatusProvider;
    private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

    private AsyncReadySubscription(IReadyStatusProvider readyStatusProvider, CancellationToken cancellationToken)
    {
        _readyStatusProvider = readyStatusProvider;
        _cancellationTokenRegistration = cancellationToken.Register(OnCancel);

        _readyStatusProvider.IsReadyChanged += CheckForCompletion;
    }

    private Task Task => _taskCompletionSource.Task;

    public static Task WaitForReady(IReadyStatusProvider readyStatusProvider, CancellationToken cancellationToken)
    {
        // Cancellation is checked before readiness, so a canceled token wins even when the
        // provider is already ready.
        if (cancellationToken.IsCancellationRequested)
            return Task.FromCanceled(cancellationToken);

        if (!readyStatusProvider.IsReady)
        {
            // After this method returns, the instance is reachable only through the event handler
            // and the token registration, which hold delegates to it.
            var subscription = new AsyncReadySubscription(readyStatusProvider, cancellationToken);
            return subscription.Task;
        }
        
        return Task.CompletedTask;
    }

    private void OnCancel()
    {
        CleanUp();
        _taskCompletionSource.TrySetCanceled();
    }

    private void CheckForCompletion()
    {
        if (!_readyStatusProvider.IsReady)
            return;
        
        CleanUp();
        _taskCompletionSource.TrySetResult(null);
    }

    private void CleanUp()
    {
        _readyStatusProvider.IsReadyChanged -= CheckForCompletion;
        _cancellationTokenRegistration.Dispose();
    }
}
