/*
 * Sets the upload or download status for a file id, or refreshes one file id.
 */
namespace Mobile.Domain.Chat.Attachments;

public interface IChatAttachmentStatusUpdater
{
	void UpdateUploadingStatus(long fileId, AttachmentUploadingStatus attachmentUploadingStatus);
	void UpdateDownloadingStatus(long fileId, AttachmentDownloadingStatus attachmentDownloadingStatus);
	void Refresh(long fileId);
}
