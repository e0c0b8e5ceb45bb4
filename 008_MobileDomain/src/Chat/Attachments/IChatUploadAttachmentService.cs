/*
 * Starts an attachment upload by file id; it returns void, so the only feedback this interface
 * offers is AttachmentUploadProgressChanged.
 */
using Core.Tools.Cancellation;
using Mobile.Domain.Services.Files;

namespace Mobile.Domain.Chat.Attachments
{
	public interface IChatUploadAttachmentService
	{
		event Action<(long fileId, int result)> AttachmentUploadProgressChanged;

		void UploadAttachment(long fileId, IFile file, IPublicCancellationToken cancellationToken);
	}
}
