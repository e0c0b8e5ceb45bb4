/*
 * Turns the next Updated event of an item into a Task: the task completes on the first update or
 * is cancelled when the token fires, and either outcome unsubscribes from both sources.
 */
using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Equality;

namespace Mobile.Domain.Async
{
	public class AsyncUpdatedSubscription
	{
		private readonly CancellationTokenRegistration _cancellationTokenRegistration;
		private readonly INotifyUpdated _notifyUpdatedItem;
		private readonly TaskCompletionSource<object> _taskCompletionSource = new TaskCompletionSource<object>();

		public AsyncUpdatedSubscription(INotifyUpdated notifyUpdatedItem, CancellationToken cancellationToken)
		{
			_notifyUpdatedItem = notifyUpdatedItem;
			_cancellationTokenRegistration = cancellationToken.Register(OnCancel);
			_notifyUpdatedItem.Updated += OnItemUpdated;
		}

		public Task Task => _taskCompletionSource.Task;

		private void OnCancel()
		{
			CleanUp();
			// TrySet makes a second trigger a no-op, so whichever of cancellation and update comes
			// first decides the outcome.
			_taskCompletionSource.TrySetCanceled();
		}

		private void OnItemUpdated()
		{
			CleanUp();
			_taskCompletionSource.TrySetResult(null);
		}

		private void CleanUp()
		{
			_notifyUpdatedItem.Updated -= OnItemUpdated;
			_cancellationTokenRegistration.Dispose();
		}
	}
}
