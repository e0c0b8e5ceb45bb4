/*
 * Turns a loading-status event into a task that completes once the provider is no longer loading,
 * or is canceled through the token; either way it then unsubscribes and disposes the token
 * registration.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Repositories;

namespace Mobile.Domain.Async;

public class AsyncLoadingSubscription
{
    private readonly CancellationTokenRegistration _cancellationTokenRegistration;
    private readonly ILoadingStatusProvider _loadingStatusProvider;
    private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

    public AsyncLoadingSubscription(ILoadingStatusProvider loadingStatusProvider, CancellationToken cancellationToken)
    {
        _loadingStatusProvider = loadingStatusProvider;
        _cancellationTokenRegistration = cancellationToken.Register(OnCancel);
        
        _loadingStatusProvider.IsLoadingChanged += OnIsLoadingChanged;
            
        // The current state is checked at once, so if the provider is already idle the task
        // completes before the constructor returns.
        OnIsLoadingChanged();
    }

    public Task Task => _taskCompletionSource.Task;

    private void OnCancel()
    {
        CleanUp();
        _taskCompletionSource.TrySetCanceled();
    }

    private void OnIsLoadingChanged()
    {
        if (_loadingStatusProvider.IsLoading)
            return;
        
        CleanUp();
        // TrySet is used because cancellation and completion can both fire, and only the first one
        // takes effect.
        _taskCompletionSource.TrySetResult(null);
    }

    private void CleanUp()
    {
        _loadingStatusProvider.IsLoadingChanged -= OnIsLoadingChanged;
        _cancellationTokenRegistration.Dispose();
    }
}
