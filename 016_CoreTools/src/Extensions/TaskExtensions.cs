namespace Core.Tools.Extensions;

public static class TaskExtensions
{
    /// <summary>
    /// The task's result, or null when it was cancelled.
    /// </summary>
    public static async Task<T> HandleCancellation<T>(this Task<T> task) where T : class
    {
        try
        {
            return await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    /// <summary>
    /// The task's result, or null when it failed or was cancelled; a failure is logged.
    /// </summary>
    public static async Task<T> HandleException<T>(this Task<T> task) where T : class
    {
        try
        {
            return await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
        catch (Exception exception)
        {
            Core.Tools.Application.Instrumentation.Log.LoggerFactory.GetClassLogger(nameof(TaskExtensions))
                .Info(exception, "Task failed");
            return null;
        }
    }

    /// <summary>
    /// Completes normally when the task was cancelled.
    /// </summary>
    public static async Task HandleCancellation(this Task task)
    {
        try
        {
            await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
        }
    }

    /// <summary>
    /// The task's result, or null when it was cancelled.
    /// </summary>
    public static async Task<T?> HandleCancellationForValueTypeResult<T>(this Task<T> task) where T : struct
    {
        try
        {
            return await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    /// <summary>
    /// The task's result (which may itself be null), or null when it was cancelled.
    /// </summary>
    public static async Task<T> HandleCancellationForNullable<T>(this Task<T> task) where T : class
    {
        try
        {
            return await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    /// <summary>
    /// The task's nullable result, or null when it was cancelled.
    /// </summary>
    public static async Task<T?> HandleCancellationForValueTypeResult<T>(this Task<T?> task) where T : struct
    {
        try
        {
            return await task.ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            return null;
        }
    }

    /// <summary>
    /// Lets a task run on without being awaited; a failure is observed, so it is not rethrown as
    /// an unobserved exception.
    /// </summary>
    public static void IgnoreResult(this Task task)
    {
        task?.ContinueWith(t => _ = t.Exception, TaskContinuationOptions.OnlyOnFaulted);
    }
}
