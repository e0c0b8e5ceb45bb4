/*
 * Returns an attachment's status by id and name; Changed carries a long.
 */
namespace Mobile.Domain.Chat.Attachments;

public interface IChatAttachmentStatusProvider
{
	AttachmentStatus GetStatus(long attachmentId, string attachmentName);

	event Action<long> Changed;
}
