/*
 * Runs a subclass's asynchronous setup at most once: the first Initialize call starts it and
 * caches the task, later calls get that same task, and IsInitialized turns true only after the
 * setup finishes without error.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Async;

public abstract class AsyncInitializationObject : IAsyncInitializationObject
{
    private Task _initialization;
    public bool IsInitialized { get; private set; }

    public Task Initialize(IPublicCancellationToken cancellationToken)
    {
        // Tokens passed to later calls are ignored, and a faulted or canceled run stays cached
        // rather than being retried.
        return _initialization ?? (_initialization = InternalInitializeAsync(cancellationToken));
    }
    
    private async Task InternalInitializeAsync(IPublicCancellationToken cancellationToken)
    {
        await InitializeAsync(cancellationToken);
        IsInitialized = true;
    }

    protected virtual Task InitializeAsync(IPublicCancellationToken cancellationToken)
    {
        cancellationToken.SystemThreadingToken.ThrowIfCancellationRequested();
        return Task.FromResult<object>(null);
    }
}
