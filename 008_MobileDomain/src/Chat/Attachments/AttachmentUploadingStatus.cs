/*
 * Mirrors the download states for uploads: None, InProgress and Failed.
 */
namespace Mobile.Domain.Chat.Attachments;

public enum AttachmentUploadingStatus
{
	None,
	InProgress,
	Failed
}
