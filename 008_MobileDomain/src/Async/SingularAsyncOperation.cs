/*
 * Runs one async callback at a time under its own cancellation token. Each start cancels the
 * previous run's token and creates a fresh one, so an older run is signalled to stop while the
 * newest continues. Start is a fire-and-forget entry that logs its caller and awaits StartAsync;
 * Cancel and Dispose cancel the current token. Cancellation is swallowed, other failures are
 * logged with the creating type and rethrown, and IsCompleted reports whether the latest callback
 * task finished.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Async
{
	[Export(typeof(ISingularAsyncOperation), InstanceKind.InstancePerDependency)]
	public class SingularAsyncOperation : ISingularAsyncOperation
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(SingularAsyncOperation));
		private readonly Func<object, IPublicCancellationToken, Task> _asyncCallback;
		private readonly string _operationName;
		private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
		private readonly string _creatorType;
		private Task _lastCallbackTask;
		/// <summary>
		/// Replaced on every start; the token made in the constructor only matters for Cancel or
		/// Dispose before the first start.
		/// </summary>
		private IPrivateCancellationToken _privateCancellationToken;

		public SingularAsyncOperation(string operationName, Func<object, IPublicCancellationToken, Task> asyncCallback, IPrivateCancellationTokenFactory privateCancellationTokenFactory)
		{
			_operationName = operationName;
			_asyncCallback = asyncCallback;
			_privateCancellationTokenFactory = privateCancellationTokenFactory;
			_privateCancellationToken = _privateCancellationTokenFactory.Create();
			// Capture a creator who created the operation for purposes of debugging, because Dispose() may be called by other creators
			_creatorType = new System.Diagnostics.StackTrace(1).GetFrame(0)?.GetMethod()?.DeclaringType?.Name ?? "Unknown";
		}

		public async void Start(object state = null, Action onComplete = null)
		{
			// Capture the callerType in a safe way to prevent weird debugging (the unknown type)
			string callerType = new System.Diagnostics.StackTrace(1).GetFrame(0)?.GetMethod()?.DeclaringType?.Name ?? "Unknown";
			_logger.Debug($"SingularOp: '{_operationName}' started by {callerType}, creator: {_creatorType}");
			await StartAsync(state, onComplete);
		}

		public void Cancel()
		{
			_privateCancellationToken.TryCancel();
		}

		public bool IsCompleted { get; private set; }

		internal async Task StartAsync(object state = null, Action onComplete = null)
		{
			_logger.Info($"Starting '{_operationName}'");
			_privateCancellationToken.TryCancel();
			_privateCancellationToken = _privateCancellationTokenFactory.Create();
			// Kept locally because a later start replaces the field while this run is still
			// awaiting.
			IPrivateCancellationToken currentCancellation = _privateCancellationToken;

			try
			{
				IsCompleted = false;
				_lastCallbackTask = _asyncCallback(state, _privateCancellationToken.PublicToken);
				await _lastCallbackTask;
				onComplete?.Invoke();
			}
			catch (OperationCanceledException)
			{
				// Cancels this run's own token, not the field, which may already belong to a newer
				// run.
				currentCancellation.TryCancel();
			}
			catch (Exception ex) when (ex is not OperationCanceledException)
			{
				_logger.Error($"SingularOp: '{_operationName}' operation failed: {ex.Message}, creator: {_creatorType}");
				throw;
			}
			finally
			{
				// Reads the shared field, which a newer start may have replaced; in that case the
				// newer task is usually still running, so IsCompleted becomes false and the log
				// reads Cancelled.
				bool isCompleted = _lastCallbackTask?.IsCompleted ?? false;
				IsCompleted = isCompleted;
				_logger.Info(isCompleted ? $"Finally '{_operationName}'" : $"Finally '{_operationName}'. Cancelled.");
			}
		}

		public void Dispose()
		{
			// Capture the disposingType in a safe way to prevent weird debugging (the unknown type)
			string disposingType = new System.Diagnostics.StackTrace(1).GetFrame(0)?.GetMethod()?.DeclaringType?.Name ?? "Unknown";
			_logger.Debug($"SingularOp: '{_operationName}' disposed by {disposingType}, creator: {_creatorType}");
			_privateCancellationToken.TryCancel();
		}
	}
}
