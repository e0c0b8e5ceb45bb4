/*
 * Downloads an attachment's bytes by file id and size, reporting progress as (fileId, result)
 * pairs.
 */
using Core.Tools.Cancellation;

namespace Mobile.Domain.Chat.Attachments
{
	public interface IChatDownloadAttachmentService
	{
		event Action<(long fileId, int result)> AttachmentDownloadProgressChanged;

		Task<byte[]> DownloadAttachmentAsync(long fileId, long size, IPublicCancellationToken cancellationToken);
	}
}
