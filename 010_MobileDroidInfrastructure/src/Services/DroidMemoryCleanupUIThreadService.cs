/*
 * Turns memory-pressure events raised on the UI thread into garbage collection work on the
 * thread-pool scheduler. A mild request waits, then collects once. A full request runs three
 * rounds of collect-then-wait-for-finalizers straight away. The event handlers assert the UI
 * thread and only start tasks, so the collections themselves run off that thread. Subscriptions
 * made in the constructor last until Dispose.
 */
using System;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Tasks;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Async;
using Mobile.Droid.Infrastructure.Application;
using Mobile.Infrastructure.Services;

namespace Mobile.Droid.Infrastructure.Services
{
	[Export(InstanceKind.Singleton,
		typeof(IDroidMemoryCleanupUIThreadService))]
	public class DroidMemoryCleanupUIThreadService : IDroidMemoryCleanupUIThreadService, IDisposable
	{
		/// <summary>
		/// Objects with finalizers survive the collection that queues them, so repeated passes let
		/// a later collection reclaim what the earlier finalizers released.
		/// </summary>
		public const int GarbageCollectionsCountForFullCleanup = 3;
		/// <summary>
		/// Passed to IDelayService.Delay before the single mild collection.
		/// </summary>
		public const int DelayBeforeGarbageCollectionForMildMemoryCleanup = 7000;

		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DroidMemoryCleanupUIThreadService));

		private readonly IDelayService _delayService;
		private readonly IGarbageCollectionService _garbageCollectionService;
		private readonly ITaskFactory _taskFactory;
		private readonly ITaskSchedulersProvider _taskSchedulersProvider;
		private readonly IDroidMemoryUIThreadEventsSource _uiThreadEventsSource;

		public DroidMemoryCleanupUIThreadService(IDroidMemoryUIThreadEventsSource uiThreadEventsSource,
			IGarbageCollectionService garbageCollectionService,
			IDelayService delayService,
			ITaskFactory taskFactory,
			ITaskSchedulersProvider taskSchedulersProvider)
		{
			_uiThreadEventsSource = uiThreadEventsSource;
			_garbageCollectionService = garbageCollectionService;
			_delayService = delayService;
			_taskFactory = taskFactory;
			_taskSchedulersProvider = taskSchedulersProvider;

			_uiThreadEventsSource.MildMemoryCleanupRequired += OnMildMemoryCleanupRequired;
			_uiThreadEventsSource.FullMemoryCleanupRequired += OnFullMemoryCleanupRequired;
		}

		private void OnMildMemoryCleanupRequired()
		{
			ThreadAssert.IsUI();

			_taskFactory.StartNew(MildMemoryCleanup, _taskSchedulersProvider.ThreadPool);
		}

		private void OnFullMemoryCleanupRequired()
		{
			ThreadAssert.IsUI();

			_taskFactory.StartNew(FullMemoryCleanup, _taskSchedulersProvider.ThreadPool);
		}

		/// <summary>
		/// Because this is async void, the task created by StartNew completes at the first await,
		/// and nothing waits for the collection that follows the delay.
		/// </summary>
		private async void MildMemoryCleanup()
		{
			_logger.Info("Memory cleanup required mild");

			// The token is None, so disposing the service does not stop a pending mild collection.
			await _delayService.Delay(DelayBeforeGarbageCollectionForMildMemoryCleanup, PublicCancellationToken.None);

			_logger.Info("Delay cleanup required mild");
			_garbageCollectionService.CollectGarbage();
		}

		private void FullMemoryCleanup()
		{
			_logger.Info("Memory full cleanup start");

			// With the count of 3, this runs collect, wait, collect, wait, collect, wait in
			// sequence on the pool thread.
			for (var i = 0; i < GarbageCollectionsCountForFullCleanup; i++)
			{
				_garbageCollectionService.CollectGarbage();
				_garbageCollectionService.WaitForPendingFinalizers();
			}

			_logger.Info("Memory full cleanup end");
		}

		public void Dispose()
		{
			_uiThreadEventsSource.MildMemoryCleanupRequired -= OnMildMemoryCleanupRequired;
			_uiThreadEventsSource.FullMemoryCleanupRequired -= OnFullMemoryCleanupRequired;
		}
	}
}
