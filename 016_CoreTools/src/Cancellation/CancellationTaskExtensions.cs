namespace Core.Tools.Cancellation;

public static class CancellationTaskExtensions
{
    /// <summary>
    /// Awaits the task until the token cancels: then the returned task is cancelled while the
    /// original task runs on in the background (its failure is observed there).
    /// </summary>
    public static Task ContinueInBackgroundWhenCancelled(this Task task, IPublicCancellationToken cancellationToken)
    {
        return ContinueInBackgroundWhenCancelled(task.ContinueWith(t => { t.GetAwaiter().GetResult(); return true; },
            TaskContinuationOptions.ExecuteSynchronously), cancellationToken);
    }

    public static async Task<T> ContinueInBackgroundWhenCancelled<T>(this Task<T> task, IPublicCancellationToken cancellationToken)
    {
        if (cancellationToken == null || task.IsCompleted)
        {
            return await task.ConfigureAwait(true);
        }

        cancellationToken.SystemThreadingToken.ThrowIfCancellationRequested();

        var cancelled = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        using (cancellationToken.SystemThreadingToken.Register(() => cancelled.TrySetCanceled(cancellationToken.SystemThreadingToken)))
        {
            var finished = await Task.WhenAny(task, cancelled.Task).ConfigureAwait(true);
            if (finished != task)
            {
                _ = task.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
            }

            return await finished.ConfigureAwait(true);
        }
    }
}
