/*
 * Base test tool service that forces full garbage collections away from the calling thread. The
 * work runs on the thread-pool scheduler from the injected provider. The returned task completes
 * after five rounds, each a collection followed by a wait for pending finalizers. Derived classes
 * may override CollectGarbageAsync.
 */
using System;
using Core.Tools.Tasks;

namespace Mobile.ViewModels.TestTools.GC
{
    public abstract class CollectGarbageTestToolService : ICollectGarbageTestToolService
    {
        private readonly ITaskSchedulersProvider _taskSchedulersProvider;

        protected CollectGarbageTestToolService(ITaskSchedulersProvider taskSchedulersProvider)
        {
            _taskSchedulersProvider = taskSchedulersProvider;
        }

        public virtual async System.Threading.Tasks.Task CollectGarbageAsync()
        {
            await System.Threading.Tasks.Task.Factory.StartNew(
                () =>
                {
                    const int count = 5;
                    // Repeating lets objects released by finalizers in one round be reclaimed in a
                    // later round.
                    for (var i = 0; i < count; i++)
                    {
                        System.GC.Collect();
                        System.GC.WaitForPendingFinalizers();
                    }
                },
                System.Threading.CancellationToken.None,
                System.Threading.Tasks.TaskCreationOptions.None,
                _taskSchedulersProvider.ThreadPool);
        }
    }
}
