/*
 * Lists the download states of an attachment, with None as value 0.
 */
namespace Mobile.Domain.Chat.Attachments;

public enum AttachmentDownloadingStatus
{
	None,
	InProgress,
	Failed
}
