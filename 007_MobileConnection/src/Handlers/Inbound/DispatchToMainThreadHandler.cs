/*
 * Moves inbound pipeline messages onto the main thread in batches. Messages are queued under a
 * lock together with their handler context. Only the first message since the last drain schedules
 * a high-priority dispatcher call, so messages arriving before that call runs share it.
 * InvokeCallbacks takes the whole queue at once and forwards each message in arrival order through
 * the context it came with.
 */
using System;
using System.Collections.Generic;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Dispatcher;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    public class DispatchToMainThreadHandler : IInboundHandler
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DispatchToMainThreadHandler));
        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        /// <summary>
        /// Pending messages; this list is also the lock guarding itself and _wasScheduled.
        /// </summary>
        private readonly List<DispatcherHandlerContext> _responses = new List<DispatcherHandlerContext>();
        /// <summary>
        /// True while a dispatcher call is queued but has not yet drained the list.
        /// </summary>
        private bool _wasScheduled;
        public DispatchToMainThreadHandler(IMainThreadDispatcher mainThreadDispatcher)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
        }

        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            lock (_responses)
            {
                var tuple = new DispatcherHandlerContext(context, message);
                _responses.Add(tuple);
                if (_wasScheduled)
                {
                    return;
                }

                _wasScheduled = true;
            }

            // Scheduled outside the lock, so the dispatcher is not called while other threads wait
            // on _responses.
            _mainThreadDispatcher.ExecuteAsync(InvokeCallbacks, "DispatchToMainThreadHandler.InvokeCallbacks", DispatcherPriority.High, PublicCancellationToken.None);
        }

        private IList<DispatcherHandlerContext> DequeueResponses()
        {
            DispatcherHandlerContext[] result;

            lock (_responses)
            {
                result = _responses.ToArray();
                _responses.Clear();
                // Reset in the same lock as the drain, so a message added after this point
                // schedules a fresh call instead of waiting on this one.
                _wasScheduled = false;
            }

            return result;
        }

        private void InvokeCallbacks()
        {
            try
            {
                var dequeuedResponses = DequeueResponses();
                if (dequeuedResponses.Count == 0)
                    return;

                foreach (var item in dequeuedResponses)
                {
                    var context = item.PipelineHandlerContext;
                    var message = item.PipelineMessage;
                    context.SendInboundStream(message);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and rethrown to the dispatcher; the batch is already off the
                // queue, so items after the failing one are not delivered.
                _logger.Info(ex);
                _logger.DevError($"Network pipeline");
                throw;
            }
        }
        
        /// <summary>
        /// Pairs a message with the context that received it, so each message continues from its
        /// own pipeline position.
        /// </summary>
        private readonly struct DispatcherHandlerContext
        {
            public DispatcherHandlerContext(IPipelineHandlerContext pipelineHandlerContext, IInboundPipelineMessage pipelineMessage)
            {
                PipelineHandlerContext = pipelineHandlerContext;
                PipelineMessage = pipelineMessage;
            }

            public IPipelineHandlerContext PipelineHandlerContext { get; }
            public IInboundPipelineMessage PipelineMessage { get; }
        }
    }
}
