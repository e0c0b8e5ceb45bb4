/*
 * Waits for the next update from an event source as a Task that completes with true on the first
 * update or is cancelled by the public token; both outcomes remove the listener and the
 * cancellation handler.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;
using Mobile.Domain.Equality;
using Mobile.Domain.Listeners;

namespace Mobile.Domain.Async
{
	public class NotifyUpdatedEventSubscription : IUpdatedEventListener
	{
		private readonly IPublicCancellationToken _cancellationToken;
		private readonly TaskCompletionSource<bool> _taskCompletionSource;
		private readonly INotifyUpdatedEvent _updatedEventSource;

		public NotifyUpdatedEventSubscription(INotifyUpdatedEvent updatedEventSource, IPublicCancellationToken cancellationToken)
		{
			_taskCompletionSource = new TaskCompletionSource<bool>();
			_updatedEventSource = updatedEventSource;
			_cancellationToken = cancellationToken;
			_updatedEventSource.UpdatedEvent.AddListener(this);
			_cancellationToken.Canceled += CheckForCancellation;
			// Checked once after subscribing, so a token already cancelled ends the task at once
			// instead of waiting for a Canceled event.
			CheckForCancellation();
		}

		public Task Task => _taskCompletionSource.Task;

		public void OnUpdated()
		{
			Cleanup();
			_taskCompletionSource.TrySetResult(true);
		}

		private void CheckForCancellation()
		{
			if (!_cancellationToken.IsCanceled)
			{
				return;
			}

			Cleanup();
			_taskCompletionSource.TrySetCanceled();
		}

		private void Cleanup()
		{
			_updatedEventSource.UpdatedEvent.RemoveListener(this);
			_cancellationToken.Canceled -= CheckForCancellation;
		}
	}
}
