/*
 * Tracks the latest memory cleanup request from the UI-thread memory events source. Each mild or
 * full event overwrites Status and writes an info log line. Status starts at None, the enum's
 * default, and the shown code never sets it back to None. A Mild event after a Full one lowers it
 * again. Dispose detaches both handlers.
 */
using System;
using Core.Tools.Application.Instrumentation.Log;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Application
{
	/// <summary>
	/// Notes each memory pressure event of the system and logs it.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(ITrimMemoryStatusService))]
	public class TrimMemoryStatusService : ITrimMemoryStatusService, IDisposable
	{
		/// <summary>
		/// Static, so one logger serves every instance.
		/// </summary>
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TrimMemoryStatusService));

		private readonly IDroidMemoryUIThreadEventsSource _memoryUIThreadEventsSource;

		public TrimMemoryStatusService(IDroidMemoryUIThreadEventsSource memoryUIThreadEventsSource)
		{
			_memoryUIThreadEventsSource = memoryUIThreadEventsSource;
			_memoryUIThreadEventsSource.MildMemoryCleanupRequired += OnMildMemoryCleanupRequired;
			_memoryUIThreadEventsSource.FullMemoryCleanupRequired += OnFullMemoryCleanupRequired;
		}

		public TrimMemoryStatus Status { get; private set; }

		private void OnMildMemoryCleanupRequired()
		{
			Status = TrimMemoryStatus.Mild;
			_logger.Info("Mild memory cleanup required");
		}

		private void OnFullMemoryCleanupRequired()
		{
			Status = TrimMemoryStatus.Full;
			_logger.Info("Full memory cleanup required");
		}

		public void Dispose()
		{
			_memoryUIThreadEventsSource.MildMemoryCleanupRequired -= OnMildMemoryCleanupRequired;
			_memoryUIThreadEventsSource.FullMemoryCleanupRequired -= OnFullMemoryCleanupRequired;
		}
	}
}
