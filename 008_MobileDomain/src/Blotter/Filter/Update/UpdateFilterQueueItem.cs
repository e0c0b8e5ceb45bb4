/*
 * Pairs a queued partial update request with its cancellation token and with the completion source
 * whose task UpdateFilterAsync returns and the processing loop completes.
 */
using System.Threading.Tasks;
using Core.Tools.Cancellation;

namespace Mobile.Domain.Blotter.Filter.Update
{
    internal class UpdateFilterQueueItem
    {
        public UpdateFilterQueueItem(IPartialUpdateFilterRequest request, IPublicCancellationToken cancellationToken)
        {
            Request = request;
            CancellationToken = cancellationToken;
        }

        public IPartialUpdateFilterRequest Request { get; }
        public IPublicCancellationToken CancellationToken { get; }
        public TaskCompletionSource<bool> TaskCompletionSource { get; } = new();
    }
}
