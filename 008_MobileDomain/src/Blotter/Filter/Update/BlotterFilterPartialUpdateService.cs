/*
 * Runs partial filter updates one at a time, in the order they were requested. UpdateFilterAsync
 * queues a request with its own completion source and starts the processing loop only if it is not
 * already running. The loop then drains the queue, translating each request against the
 * repository's current filter and awaiting the repository update before taking the next item.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Blotter.Filter.Update
{
    [Export(typeof(IBlotterFilterPartialUpdateService))]
    public class BlotterFilterPartialUpdateService : ReadyStatusWrapper, IBlotterFilterPartialUpdateService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(BlotterFilterPartialUpdateService));
        private readonly IBlotterFilterRepository _filterRepository;
        private readonly IPartialUpdateRequestToBlotterFilterTranslator _filterTranslator;
        private readonly Queue<UpdateFilterQueueItem> _queue = new();
        /// <summary>
        /// True while the loop in TryToSendNextRequest runs; requests queued during one of its
        /// awaits are picked up by that loop instead of starting a second one.
        /// </summary>
        private bool _processingRequest;

        public BlotterFilterPartialUpdateService(IBlotterFilterRepository filterRepository, IPartialUpdateRequestToBlotterFilterTranslator filterTranslator)
            : base(filterRepository)
        {
            _filterRepository = filterRepository;
            _filterTranslator = filterTranslator;
        }

        public Task<bool> UpdateFilterAsync(IPartialUpdateFilterRequest request, IPublicCancellationToken cancellationToken)
        {
            UpdateFilterQueueItem queueItem = new(request, cancellationToken);
            _queue.Enqueue(queueItem);

            if (!_processingRequest)
                TryToSendNextRequest();

            return queueItem.TaskCompletionSource.Task;
        }

        private async void TryToSendNextRequest()
        {
            _processingRequest = true;

            while (_queue.Count > 0)
            {
                UpdateFilterQueueItem currentItem = _queue.Dequeue();
                TaskCompletionSource<bool> taskCompletionSource = currentItem.TaskCompletionSource;

                // A request whose token is already cancelled when it is dequeued completes with
                // false and is never sent.
                if (currentItem.CancellationToken.IsCanceled)
                {
                    taskCompletionSource.SetResult(false);
                    continue;
                }

                if (_filterRepository.Filter == null)
                {
                    _logger.Info($"_filterRepository.Filter == null: {_filterRepository.Filter == null}");
                    _logger.Info($"_filterRepository.IsReady == null: {_filterRepository.IsReady}");
                }

                try
                {
                    // The current filter is read at dequeue time, after the previous update has
                    // been awaited, so each request is merged into whatever filter the repository
                    // holds by then.
                    IBlotterFilter newFilter = _filterTranslator.ToFilter(currentItem.Request, _filterRepository.Filter);
                    bool locUpdateResult = await _filterRepository.UpdateFilterAsync(newFilter, currentItem.CancellationToken);
                    taskCompletionSource.SetResult(locUpdateResult);
                }
                catch (OperationCanceledException)
                {
                    // Cancellation during the update counts as a plain false result rather than an
                    // error.
                    taskCompletionSource.SetResult(false);
                }
                catch (Exception ex)
                {
                    // Any other error, including one thrown by the translator, faults only this
                    // caller's task, and the loop goes on with the next item.
                    taskCompletionSource.SetException(ex);
                }
            }

            _processingRequest = false;
        }
    }
}
