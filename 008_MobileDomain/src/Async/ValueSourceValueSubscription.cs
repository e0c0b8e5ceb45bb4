/*
 * Completes a Task once a value source holds a given value, checking on each invalidation, or
 * cancels it when the token fires; either outcome unsubscribes both handlers.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Async
{
	public class ValueSourceValueSubscription<T>
	{
		private readonly IPublicCancellationToken _cancellationToken;
		private readonly TaskCompletionSource<bool> _taskCompletionSource;
		private readonly IValueSource<T> _valueSource;
		private readonly T _waitingValue;

		public ValueSourceValueSubscription(IValueSource<T> valueSource, T waitingValue, IPublicCancellationToken cancellationToken)
		{
			_valueSource = valueSource;
			_waitingValue = waitingValue;
			_cancellationToken = cancellationToken;
			_taskCompletionSource = new TaskCompletionSource<bool>();
			_valueSource.Invalidated += CheckForWaitingValue;
			_cancellationToken.Canceled += CheckForCancellation;
			// Both checks run right after subscribing, so an already cancelled token or an already
			// matching value ends the task at once; cancellation is checked first and wins when
			// both hold.
			CheckForCancellation();
			CheckForWaitingValue();
		}

		public Task Task => _taskCompletionSource.Task;

		private void CheckForCancellation()
		{
			if (!_cancellationToken.IsCanceled)
			{
				return;
			}

			Cleanup();
			_taskCompletionSource.TrySetCanceled();
		}

		private void CheckForWaitingValue()
		{
			// Object.Equals, so two nulls match and other values use their own Equals.
			if (!Equals(_valueSource.Value, _waitingValue))
			{
				return;
			}

			Cleanup();
			_taskCompletionSource.TrySetResult(true);
		}

		private void Cleanup()
		{
			_valueSource.Invalidated -= CheckForWaitingValue;
			_cancellationToken.Canceled -= CheckForCancellation;
		}
	}
}
