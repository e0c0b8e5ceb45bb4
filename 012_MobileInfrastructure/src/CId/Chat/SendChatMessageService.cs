/*
 * Both public sends build one broker request, the attachment variant adding the file's name and
 * data. They share a private SendAsync that awaits the communicator and reports only whether the
 * request succeeded. Readiness is copied from the communicator at construction and on each change,
 * until Dispose detaches the handler.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Protobuf.CId.Messages;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Chat;
using Mobile.Domain.CId.Authentication;
using Mobile.Domain.Services.Files;

namespace Mobile.Infrastructure.CId.Chat
{
    /// <summary>
    /// Sends the trader's messages to the broker over the account connection; ready while it is.
    /// The sent message comes back as a new-message event, which the chat loader passes on.
    /// </summary>
    [Export(InstanceKind.Single, typeof(ISendChatMessageService))]
    public class SendChatMessageService : ReadyStatusProviderBase, ISendChatMessageService, IDisposable
    {
        private readonly ICIdCommunicator _cIdCommunicator;

        public SendChatMessageService(ICIdCommunicator cIdCommunicator) : base(ThreadKind.Main)
        {
            _cIdCommunicator = cIdCommunicator;
            _cIdCommunicator.IsReadyChanged += OnCommunicatorIsReadyChanged;
            // Copied at once, since the change event fires only when readiness later changes.
            IsReady = _cIdCommunicator.IsReady;
        }

        public Task<bool> SendAsync(string message, IPublicCancellationToken cancellationToken) =>
            SendAsync(new ProtoCIDSendMessageToBrokerReq { Text = message }, cancellationToken);

        public Task<bool> SendWithAttachmentAsync(string message, IFile file, IPublicCancellationToken cancellationToken) =>
            SendAsync(new ProtoCIDSendMessageToBrokerReq { Text = message, AttachmentName = file.Name, AttachmentData = file.Data }, cancellationToken);

        private async Task<bool> SendAsync(ProtoCIDSendMessageToBrokerReq request, IPublicCancellationToken cancellationToken)
        {
            var result = await _cIdCommunicator.SendRequestAsTask<ProtoCIDSendMessageToBrokerRes>(request, cancellationToken);
            // The reply body is not used; the result is only the request's Succeed flag.
            return result.Succeed;
        }

        private void OnCommunicatorIsReadyChanged()
        {
            IsReady = _cIdCommunicator.IsReady;
        }

        public void Dispose()
        {
            _cIdCommunicator.IsReadyChanged -= OnCommunicatorIsReadyChanged;
        }
    }
}
