/*
 * Creates task completion sources and waits on them with a timeout and optional cancellation.
 */
using Core.Container;
using Core.Tools.Cancellation;

namespace Core.Tools.TimeoutHelpers;

[Export(typeof(ITaskCompletionSourceService), InstanceKind.Singleton)]
public class TaskCompletionSourceService : ITaskCompletionSourceService
{
    /// <summary>
    /// Continuations run asynchronously, so code awaiting the task does not run inline inside the
    /// caller of TrySetResult.
    /// </summary>
    public TaskCompletionSource<T> CreateSource<T>() => new(TaskCreationOptions.RunContinuationsAsynchronously);

    public bool TrySetResultForSource<T>(TaskCompletionSource<T> source, T result) => source.TrySetResult(result);

    public async Task<T> WaitForTaskCompletionSourceWithTimeout<T>(TaskCompletionSource<T> source, TimeSpan timeout,
        IPublicCancellationToken cancellationToken)
    {
        var token = cancellationToken?.SystemThreadingToken ?? CancellationToken.None;
        var delay = Task.Delay(timeout, token);
        var finished = await Task.WhenAny(source.Task, delay).ConfigureAwait(false);
        if (finished == source.Task)
        {
            return await source.Task.ConfigureAwait(false);
        }

        // The delay finished first. If the token was cancelled this throws
        // OperationCanceledException; otherwise the wait timed out and default(T) is returned,
        // e.g. 0 for int.
        token.ThrowIfCancellationRequested();
        return default;
    }
}
