/*
 * StartInitializing hooks the process-wide main-thread initialization task once and completes a
 * local TaskCompletionSource when that task finishes. The continuation ignores the antecedent, so
 * any outcome counts as finished. Both Execute overloads chain on the local task and post the
 * action to the main-thread dispatcher. The cancellable overload checks its token only when the
 * action finally runs.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.Bootstrapper;

/// <summary>
/// Completes InitializedTask when ServicesInitializedStatus is marked initialized, once the initializer has
/// started initializing; work queued for that moment then runs on the main thread.
/// </summary>
[Export(InstanceKind.Singleton, typeof(IAppServicesInitializedTaskProvider))]
public sealed class AppServicesInitializedTaskProvider : IAppServicesInitializedTaskProvider
{
    /// <summary>
    /// RunContinuationsAsynchronously keeps continuations from running inline on the thread that
    /// calls TrySetResult.
    /// </summary>
    private readonly TaskCompletionSource<object?> _initialized = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private readonly IMainThreadDispatcher _mainThreadDispatcher;
    private bool _isStarted;

    public AppServicesInitializedTaskProvider(IMainThreadDispatcher mainThreadDispatcher)
    {
        _mainThreadDispatcher = mainThreadDispatcher;
    }

    public bool IsInitialized => _initialized.Task.IsCompleted;

    public Task InitializedTask => _initialized.Task;

    public void StartInitializing()
    {
        if (_isStarted)
        {
            return;
        }

        _isStarted = true;
        // The continuation runs on the thread pool, and TrySetResult does nothing if the task is
        // already complete.
        ServicesInitializedStatus.Instance.InitializedMainThreadTask.ContinueWith(_ => _initialized.TrySetResult(null), TaskScheduler.Default);
    }

    public void ExecuteInMainThreadWhenInitialized(Action action, string actionName)
    {
        // On an already completed task the continuation is scheduled at once, so late callers
        // still get their action posted.
        _initialized.Task.ContinueWith(_ => _mainThreadDispatcher.ExecuteAsync(action, actionName), TaskScheduler.Default);
    }

    public void ExecuteInMainThreadWhenInitialized(Action action, string actionName, IPublicCancellationToken cancellationToken)
    {
        ExecuteInMainThreadWhenInitialized(() =>
        {
            // A null token counts as not canceled, so the action runs.
            if (cancellationToken?.IsCanceled != true)
            {
                action();
            }
        }, actionName);
    }
}
