using Core.Tools.Cancellation;

namespace Core.Tools.TimeoutHelpers;

/// <summary>
/// Waits on a TaskCompletionSource for at most a given time.
/// </summary>
public interface ITaskCompletionSourceService
{
    TaskCompletionSource<T> CreateSource<T>();

    bool TrySetResultForSource<T>(TaskCompletionSource<T> source, T result);

    /// <summary>
    /// The source's result, or default(T) when the timeout passes first. Cancellation of the token
    /// cancels the returned task.
    /// </summary>
    Task<T> WaitForTaskCompletionSourceWithTimeout<T>(TaskCompletionSource<T> source, TimeSpan timeout,
        IPublicCancellationToken cancellationToken);
}
