/*
 * Runs each keyed operation on the UI thread until it has completed once for this scheduler
 * instance. Completed keys are then remembered, and later enqueues of those keys are skipped.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;

namespace Mobile.Droid.Infrastructure.Services
{
	public class OneTimeOperationScheduler : IOneTimeOperationScheduler
	{
		private readonly string _labelForLogs;
		private readonly IUIThreadDispatcher _uiThreadDispatcher;
		private readonly HashSet<string> _doneOperations = new();

		public OneTimeOperationScheduler(string labelForLogs, IUIThreadDispatcher uiThreadDispatcher)
		{
			_labelForLogs = labelForLogs;
			_uiThreadDispatcher = uiThreadDispatcher;
		}

		public void EnqueueIfNotDone(Action operation, string actionName, string operationKey,
			IPublicCancellationToken cancellationToken)
		{
			_uiThreadDispatcher.ExecuteAsync(() =>
			{
				// The check happens inside the dispatched lambda on the UI thread, so two enqueues
				// of one key made before either runs still execute it only once.
				if (_doneOperations.Contains(operationKey))
					return;

				using (TestToolsPerformanceLog.Measure(_labelForLogs + " " + operationKey))
					operation();
				// The key is recorded only after the operation returns, so if it throws, the key
				// stays unrecorded and a later enqueue runs it again.
				_doneOperations.Add(operationKey);
			}, actionName, DispatcherPriority.High, cancellationToken);
		}
	}
}
