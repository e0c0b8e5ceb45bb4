/*
 * All three public loads build a history request and go through LoadAsync, which translates the
 * reply and raises _newestMessageId to the highest id seen. The push handler raises the same mark.
 * LoadNewOnly asks only for messages after that mark, so it depends on an earlier load or event
 * having set it. Readiness copies the communicator's on every change, and Dispose drops both the
 * ready handler and the push subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chat;
using Mobile.Domain.CId.Authentication;

namespace Mobile.Infrastructure.CId.Chat
{
    /// <summary>
    /// Loads chat history pages from the account server and passes its new-message events on.
    /// Ready while the account connection is.
    /// </summary>
    [Export(InstanceKind.Single, typeof(IChatMessageLoader))]
    public class ChatMessageLoader : ReadyStatusProviderBase, IChatMessageLoader, IDisposable
    {
        private const int PageSize = 30;
        private readonly ICIdCommunicator _cIdCommunicator;
        private readonly IProtoCIdMessageToChatMessageTranslator _translator;
        private readonly IDisposable _newMessageSubscription;
        /// <summary>
        /// Holds the highest message id seen from any load or push; before any arrives it is 0, and
        /// LoadNewOnly then asks for messages after id 0.
        /// </summary>
        private long _newestMessageId;

        public ChatMessageLoader(ICIdCommunicator cIdCommunicator, IProtoCIdMessageToChatMessageTranslator translator)
            : base(ThreadKind.Main)
        {
            _cIdCommunicator = cIdCommunicator;
            _translator = translator;
            _newMessageSubscription = _cIdCommunicator.RegisterCallback<ProtoCIDNewMessageEvent>(OnNewMessageEvent);
            _cIdCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
            // The initial value is copied here because the change handler fires only on later
            // changes.
            IsReady = _cIdCommunicator.IsReady;
        }

        public bool IsLoadingMore { get; private set; }

        public event Action<IChatMessage>? AddedOrUpdated;

        public Task<IChatMessage[]> LoadLastMessages(IPublicCancellationToken cancellationToken) =>
            LoadAsync(new ProtoCIDGetMessageHistoryReq { MaxRows = PageSize }, cancellationToken);

        public async Task<IChatMessage[]> LoadMore(long oldestId, IPublicCancellationToken cancellationToken)
        {
            // Set for the whole older-page request and cleared in finally, even when the request
            // fails or throws.
            IsLoadingMore = true;
            try
            {
                // BeforeMessageId pages backward from the oldest id the caller already holds.
                return await LoadAsync(new ProtoCIDGetMessageHistoryReq { BeforeMessageId = oldestId, MaxRows = PageSize }, cancellationToken);
            }
            finally
            {
                IsLoadingMore = false;
            }
        }

        public Task<IChatMessage[]> LoadNewOnly(IPublicCancellationToken cancellationToken) =>
            LoadAsync(new ProtoCIDGetMessageHistoryReq { AfterMessageId = _newestMessageId }, cancellationToken);

        /// <summary>
        /// Null when the request fails.
        /// </summary>
        private async Task<IChatMessage[]> LoadAsync(ProtoCIDGetMessageHistoryReq request, IPublicCancellationToken cancellationToken)
        {
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoCIDGetMessageHistoryRes>(request, cancellationToken);
            if (!result.Succeed)
            {
                return null;
            }
            var messages = result.Response!.Message.Select(_translator.ToDomain).ToArray();
            if (messages.Length > 0)
            {
                // Math.Max keeps the mark from moving back when an older page loads; for example,
                // a mark of 120 and an older page with ids 40 to 69 leaves it at 120.
                _newestMessageId = Math.Max(_newestMessageId, messages.Max(m => m.Id));
            }
            return messages;
        }

        private void OnNewMessageEvent(ProtoCIDNewMessageEvent newMessageEvent, string cmdId)
        {
            // Events that carry no message are ignored.
            if (newMessageEvent.Message == null)
            {
                return;
            }
            var message = _translator.ToDomain(newMessageEvent.Message);
            // Pushed messages advance the mark too, so the next LoadNewOnly does not fetch them
            // again.
            _newestMessageId = Math.Max(_newestMessageId, message.Id);
            AddedOrUpdated.Raise(message);
        }

        private void OnCommunicatorIsReadyChanged()
        {
            IsReady = _cIdCommunicator.IsReady;
        }

        public void Dispose()
        {
            _cIdCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
            _newMessageSubscription.Dispose();
        }
    }
}
