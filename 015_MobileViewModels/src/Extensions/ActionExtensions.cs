/*
 * Runs an optional action on the main thread through the dispatcher and returns a task that
 * completes once the dispatched call has finished.
 */
using System;
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.ViewModels.Extensions
{
    public static class ActionExtensions
    {
        public static Task RaiseInMainThread<T>(this Action<T> action, string actionName, T parameter, IMainThreadDispatcher mainThreadDispatcher, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            // A null action gives an already completed task and nothing is queued. The parameter
            // is captured in the closure when this is called, and the call is queued with
            // PublicCancellationToken.None.
            return action != null ? mainThreadDispatcher.ExecuteAsync(() => action.Raise(parameter), actionName, priority, PublicCancellationToken.None) : Task.CompletedTask;
        }

        public static async Task RaiseInMainThread(this Action action, string actionName, IMainThreadDispatcher mainThreadDispatcher, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            if (action != null)
            {
                await mainThreadDispatcher.ExecuteAsync(action, actionName, priority, PublicCancellationToken.None);
            }
        }
    }
}
