/*
 * Queues incoming push payloads and drains the queue at once, in arrival order, passing each one
 * through the filter, then the translator, then the listener. Enqueue and StartProcessing run the
 * same drain loop, so anything still queued is handled on whichever call comes next. The filter,
 * translator and listener are Lazy, so none is created until the first push reaches the step that
 * needs it. Both entry points run the main-thread assertion before touching the queue, which is a
 * plain Queue with no locking.
 */
using System;
using System.Collections.Generic;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Asserts;
using Mobile.Infrastructure.Extensions;
using Mobile.Infrastructure.Pushes.Messages.Notifications;

namespace Mobile.Infrastructure.Pushes.Messages
{
    [Export(InstanceKind.SingleInstancePerApplication, typeof(IPushProcessingService))]
    public class PushProcessingService : IPushProcessingService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushProcessingService));

        private readonly Lazy<IPushFilter> _filterLazy;
        private readonly Lazy<IPushListener> _listenerLazy;
        private readonly Queue<IPushData> _queue = new Queue<IPushData>();
        private readonly Lazy<IPushTranslator> _translatorLazy;

        public PushProcessingService(Lazy<IPushTranslator> translatorLazy, Lazy<IPushFilter> filterLazy,
            Lazy<IPushListener> listenerLazy)
        {
            _translatorLazy = translatorLazy;
            _filterLazy = filterLazy;
            _listenerLazy = listenerLazy;
        }

        public void StartProcessing()
        {
            ThreadAssert.IsMain();

            TryToProcessAllPushes();
        }

        public void Enqueue(IPushData pushData)
        {
            ThreadAssert.IsMain();
            _queue.Enqueue(pushData);
            TryToProcessAllPushes();
        }

        private void TryToProcessAllPushes()
        {
            while (_queue.Count > 0)
            {
                var pushData = _queue.Dequeue();
                TranslatePush(pushData);
            }
        }

        /// <summary>
        /// A push stops at the first failing step: a filter rejection logs and returns, a null
        /// translation logs a warning and returns, and only a non-null push reaches OnPushReceived.
        /// The description is built first so every log line names the same payload.
        /// </summary>
        private void TranslatePush(IPushData pushData)
        {
            var description = pushData.FormatForLog();

            if (!_filterLazy.Value.Matches(pushData))
            {
                _logger.Info($"CTXM-11095 Push doesn't match filter. {description}");
                return;
            }

            _logger.Info($"Start push translation. {description}");
            var push = _translatorLazy.Value.Translate(pushData);

            if (push == null)
            {
                _logger.Warn("CTXM-11095 Push translation error. The event type is empty or not recognized. Push must provide `event_type` or `category`.");
                return;
            }

            _logger.Info($"Push translated. {description}");
            _listenerLazy.Value.OnPushReceived(push);
        }
    }
}
