/*
 * Turns a status reader's StatusChanged event into a Task that completes once the reader's Status
 * reaches at least a requested AvailableStatus. WaitForStatus returns an already completed task
 * when the status is high enough, and otherwise builds a subscription that listens both to the
 * event and to the cancellation token. Whichever fires first finishes the task and unhooks both.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Copy
{
    public class AsyncRequestStatusSubscription
    {
        private readonly CancellationTokenRegistration _cancellationTokenRegistration;
        private readonly ICopyAvailableRequestsStatusReader _copyAvailableRequestsStatusReader;
        private readonly AvailableStatus _status;
        /// <summary>
        /// The task handed to callers; TrySet calls are used so a second callback after completion
        /// or cancellation does nothing.
        /// </summary>
        private readonly TaskCompletionSource<object> _taskCompletionSource = new();

        private AsyncRequestStatusSubscription(
            ICopyAvailableRequestsStatusReader copyAvailableRequestsStatusReader,
            AvailableStatus status,
            CancellationToken cancellationToken)
        {
            _copyAvailableRequestsStatusReader = copyAvailableRequestsStatusReader;
            _status = status;
            _copyAvailableRequestsStatusReader.StatusChanged += OnStatusChanged;

            _cancellationTokenRegistration = cancellationToken.Register(OnCancel);
        }

        private Task Task => _taskCompletionSource.Task;

        public static Task WaitForStatus(
            ICopyAvailableRequestsStatusReader copyAvailableRequestsStatusReader,
            AvailableStatus status, CancellationToken cancellationToken)
        {
            // An already cancelled token throws here instead of returning a task.
            if (cancellationToken.IsCancellationRequested) throw new TaskCanceledException();

            // Relies on AvailableStatus ordering, so any status at or above the target counts as
            // reached.
            return copyAvailableRequestsStatusReader.Status >= status
                ? Task.CompletedTask
                : new AsyncRequestStatusSubscription(
                    copyAvailableRequestsStatusReader, status, cancellationToken).Task;
        }

        private void OnStatusChanged()
        {
            // Changes that leave the status below the target are ignored and the wait continues.
            if (_copyAvailableRequestsStatusReader.Status < _status) return;

            // CleanUp runs before the result is set, so this instance stops getting events and
            // releases the token callback once the wait ends.
            CleanUp();
            _taskCompletionSource.TrySetResult(null);
        }

        private void OnCancel()
        {
            CleanUp();
            _taskCompletionSource.TrySetCanceled();
        }

        private void CleanUp()
        {
            _copyAvailableRequestsStatusReader.StatusChanged -= OnStatusChanged;
            _cancellationTokenRegistration.Dispose();
        }
    }
}
