/*
 * Sends a chat message with or without a file attachment, each call returning a bool, and inherits
 * ready status from its base.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Services.Files;

namespace Mobile.Domain.Chat {
	public interface ISendChatMessageService : IReadyStatusProviderExtended {
		Task<Boolean> SendWithAttachmentAsync(String message, IFile file, IPublicCancellationToken cancellationToken);
		Task<Boolean> SendAsync(String message, IPublicCancellationToken cancellationToken);
	}
}
