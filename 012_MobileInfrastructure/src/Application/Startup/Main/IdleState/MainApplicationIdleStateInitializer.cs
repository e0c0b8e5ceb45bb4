/*
 * ScheduleInit sets a flag with Interlocked.Exchange and queues a background-priority action on
 * the main-thread dispatcher only when the flag was clear. That action clears the flag first, then
 * logs and asks the collection service to collect.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Infrastructure.Services;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Infrastructure.Application.Startup.Main.IdleState
{
    /// <summary>
    /// When the main thread has nothing else queued (background priority), collects the garbage that the start
    /// left behind. A call while one is pending is not queued twice.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IMainApplicationIdleStateInitializer))]
    public sealed class MainApplicationIdleStateInitializer : IMainApplicationIdleStateInitializer
    {
        private static readonly ILogger Logger = LoggerFactory.GetClassLogger(nameof(MainApplicationIdleStateInitializer));

        private readonly IGarbageCollectionService _garbageCollectionService;
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        /// <summary>
        /// Holds 1 while a queued action has not yet started and 0 otherwise; it is an int so that
        /// Interlocked can swap it atomically.
        /// </summary>
        private int _isScheduled;

        public MainApplicationIdleStateInitializer(IMainThreadDispatcher mainThreadDispatcher, IGarbageCollectionService garbageCollectionService)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            _garbageCollectionService = garbageCollectionService;
        }

        public void ScheduleInit()
        {
            if (Interlocked.Exchange(ref _isScheduled, 1) == 1)
            {
                return;
            }

            _mainThreadDispatcher.ExecuteAsync(() =>
            {
                // Clearing the flag before collecting lets a call made during the collection queue
                // a fresh run instead of being dropped.
                Interlocked.Exchange(ref _isScheduled, 0);
                Logger.Info("Idle state reached");
                _garbageCollectionService.CollectGarbage();
            }, nameof(MainApplicationIdleStateInitializer), DispatcherPriority.Background);
        }
    }
}
