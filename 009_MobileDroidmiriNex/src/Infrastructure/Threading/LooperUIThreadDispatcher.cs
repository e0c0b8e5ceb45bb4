using System;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.Monitoring;

namespace Mobile.Droid.miriNex.Infrastructure.Threading;

/// <summary>
/// The UI thread dispatcher on Android: work is posted to the main looper, whose thread owns the views. Work posted
/// from the looper's own thread with TryExecuteSyncOrSchedule runs at once. The looper runs its messages in the order
/// posted, so the priority is not used (except to count the queue in <see cref="Measurements"/>, with the time the
/// looper's thread spends in the work). An exception of posted work is logged and fails the work's task.
/// </summary>
public sealed class LooperUIThreadDispatcher : IUIThreadDispatcher, IMeasuredDispatcher
{
    private static readonly ILogger Logger = LoggerFactory.GetClassLogger(nameof(LooperUIThreadDispatcher));

    private readonly Handler _handler;

    public LooperUIThreadDispatcher(Looper looper)
    {
        _handler = new Handler(looper);
        ThreadAssert.RegisterUIThread(looper.Thread.ManagedThreadId);
    }

    public DispatcherMeasurements Measurements { get; } = new("UI");

    public Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null) =>
        Post(ToAsync(action), actionName, priority, cancellation?.SystemThreadingToken ?? CancellationToken.None);

    public Task ExecuteAsync(Func<Task> action, string actionName, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellation = null) =>
        Post(action, actionName, priority, cancellation?.SystemThreadingToken ?? CancellationToken.None);

    public Task ExecuteAsync(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken) =>
        Post(ToAsync(action), actionName, priority, cancellationToken);

    public Task TryExecuteSyncOrSchedule(Action action, string actionName = null, DispatcherPriority priority = DispatcherPriority.Normal,
        IPublicCancellationToken cancellationToken = null) =>
        TryExecuteSyncOrSchedule(action, actionName, priority, cancellationToken?.SystemThreadingToken ?? CancellationToken.None);

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, IPublicCancellationToken cancellationToken) =>
        TryExecuteSyncOrSchedule(action, actionName, DispatcherPriority.Normal, cancellationToken);

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, CancellationToken cancellationToken) =>
        TryExecuteSyncOrSchedule(action, actionName, DispatcherPriority.Normal, cancellationToken);

    public Task TryExecuteSyncOrSchedule(Action action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        if (!_handler.Looper.IsCurrentThread)
        {
            return Post(ToAsync(action), actionName, priority, cancellationToken);
        }

        if (cancellationToken.IsCancellationRequested)
        {
            return Task.FromCanceled(cancellationToken);
        }

        try
        {
            action();
            return Task.CompletedTask;
        }
        catch (Exception exception)
        {
            Logger.Error(exception, $"Dispatched action failed: {actionName}");
            return Task.FromException(exception);
        }
    }

    private static Func<Task> ToAsync(Action action) => () =>
    {
        action();
        return Task.CompletedTask;
    };

    private Task Post(Func<Task> action, string actionName, DispatcherPriority priority, CancellationToken cancellationToken)
    {
        var completion = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        Measurements.OnQueued(priority);
        _handler.Post(() =>
        {
            Measurements.OnDequeued(priority);
            using (Measurements.MeasureWork(actionName))
            {
                Run(action, actionName, cancellationToken, completion);
            }
        });
        return completion.Task;
    }

    /// <summary>
    /// Returns at the work's first await, so the measurement around it covers the looper's own time.
    /// </summary>
    private static async void Run(Func<Task> action, string actionName, CancellationToken cancellationToken, TaskCompletionSource completion)
    {
        if (cancellationToken.IsCancellationRequested)
        {
            completion.TrySetCanceled(cancellationToken);
            return;
        }

        try
        {
            await action();
            completion.TrySetResult();
        }
        catch (OperationCanceledException)
        {
            completion.TrySetCanceled();
        }
        catch (Exception exception)
        {
            Logger.Error(exception, $"Dispatched action failed: {actionName}");
            completion.TrySetException(exception);
        }
    }
}
