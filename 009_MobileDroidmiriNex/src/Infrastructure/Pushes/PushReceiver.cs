/*
 * Accepts incoming Firebase messages, drops those without a data payload, and wraps the data in
 * PushData. It then hands the PushData to the push processing service's queue on the main thread.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Threading.Dispatcher;
using Mobile.Infrastructure.Pushes.Messages;
using Firebase.Messaging;
using Core.Tools.Extensions;
using Core.Tools.Cancellation;

namespace Mobile.Droid.miriNex.Infrastructure.Pushes
{
    public class PushReceiver : IPushReceiver
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PushReceiver));

        private readonly IMainThreadDispatcher _mainThreadDispatcher;
        private readonly IPushProcessingService _pushProcessingService;

        public PushReceiver(IMainThreadDispatcher mainThreadDispatcher, IPushProcessingService pushProcessingService)
        {
            _mainThreadDispatcher = mainThreadDispatcher;
            _pushProcessingService = pushProcessingService;
        }

        /// <summary>
        /// Returns to the Firebase service at the first await. The enqueue itself runs later on the
        /// main thread.
        /// </summary>
        public async void OnMessageReceived(RemoteMessage remoteMessage)
        {
            // A message with no data entries is logged as a warning and never reaches the
            // processing service.
            if (remoteMessage.Data.Count == 0)
            {
                _logger.Warn("Empty cloud message received");
                return;
            }

            var messageData = new PushData(remoteMessage.Data);
            _logger.Info($"Received message data: {messageData.Data.AsString()}");

            // Enqueue is marshalled to the main thread at normal priority with no cancellation, so
            // it still runs even when nothing is waiting on the result.
            await _mainThreadDispatcher.ExecuteAsync(
                () => _pushProcessingService.Enqueue(messageData),
                nameof(PushReceiver) + "." + nameof(OnMessageReceived),
                DispatcherPriority.Normal,
                PublicCancellationToken.None);
        }
    }
}
