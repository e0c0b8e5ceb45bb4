/*
 * Runs a delegate on a background task scheduler and reports the outcome through a promise whose
 * completion is raised through the main-thread scheduler. Each execute method creates the promise
 * on the calling thread and starts the task through the task factory. It then attaches two
 * continuations with opposite conditions, so exactly one of them fires: one carries the return
 * value on success, the other carries the task's exception otherwise. The thread-pool overloads
 * only pick the provider's thread-pool scheduler and forward to the separate-thread overloads.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Tasks;

namespace Mobile.Domain.Promises;

[Export(InstanceKind.SingleInstance, As=typeof(IBackgroundPromiseExecutor))]
public class BackgroundPromiseExecutor : IBackgroundPromiseExecutor
{
    private readonly ITaskFactory _taskFactory;
    private readonly ITaskSchedulersProvider _taskSchedulersProvider;

    public BackgroundPromiseExecutor(ITaskFactory taskFactory, ITaskSchedulersProvider taskSchedulersProvider)
    {
        _taskFactory = taskFactory;
        _taskSchedulersProvider = taskSchedulersProvider;
    }

    public IPromise<BackgroundPromiseResult<T>> ExecuteInThreadPool<T>(Func<T> action)
    {
        return this.ExecuteInSeparateThread(action, _taskSchedulersProvider.ThreadPool);
    }
        
    public IPromise<BackgroundPromiseResult> ExecuteInThreadPool(Action action)
    {
        return ExecuteInSeparateThread(action, _taskSchedulersProvider.ThreadPool);
    }

    public IPromise<BackgroundPromiseResult<T>> ExecuteInSeparateThread<T>(Func<T> action, TaskScheduler taskScheduler)
    {
        // A null token becomes CancellationToken.None, so no token can cancel this promise and it
        // ends only through RaiseCompleted.
        var promise = new Promise<BackgroundPromiseResult<T>>(default(CancellationToken?));
        var task = _taskFactory.StartNew(action, CancellationToken.None, taskScheduler);

        // OnlyOnRanToCompletion means Result is read only after success, so the continuation never
        // blocks and never rethrows.
        task.ContinueWith(
            completedTask => promise.RaiseCompleted(new BackgroundPromiseResult<T>(true, completedTask.Result, null)),
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnRanToCompletion,
            _taskSchedulersProvider.MainThread);

        // NotOnRanToCompletion is the exact complement of the success continuation, so for any
        // finished task one of the two continuations is the one that runs.
        task.ContinueWith(
            failedTask =>
            {
                // A predicate that accepts every inner exception makes Handle throw nothing, and
                // the exception is then passed to the caller as data instead of being thrown.
                failedTask.Exception.Handle(exception => true);
                promise.RaiseCompleted(new BackgroundPromiseResult<T>(false, default, failedTask.Exception));
            },
            CancellationToken.None,
            TaskContinuationOptions.NotOnRanToCompletion,
            _taskSchedulersProvider.MainThread);

        return promise;
    }

    public IPromise<BackgroundPromiseResult> ExecuteInSeparateThread(Action action, TaskScheduler taskScheduler)
    {
        var promise = new Promise<BackgroundPromiseResult>(default(CancellationToken?));
        var task = _taskFactory.StartNew(action, taskScheduler);

        task.ContinueWith(
            completedTask => promise.RaiseCompleted(new BackgroundPromiseResult(true, null)),
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnRanToCompletion,
            _taskSchedulersProvider.MainThread);

        task.ContinueWith(
            failedTask =>
            {
                failedTask.Exception.Handle(_ => true);
                promise.RaiseCompleted(new BackgroundPromiseResult(false, failedTask.Exception));
            },
            CancellationToken.None,
            TaskContinuationOptions.NotOnRanToCompletion,
            _taskSchedulersProvider.MainThread);

        return promise;
    }
}
