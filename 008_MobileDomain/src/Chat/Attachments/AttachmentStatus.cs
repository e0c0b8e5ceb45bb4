/*
 * Lists attachment states; None equals ReadyToDownload (1), so the default value 0 is Uploading.
 */
namespace Mobile.Domain.Chat.Attachments;

public enum AttachmentStatus
{
	Uploading,
	ReadyToDownload,
	Downloading,
	Exists,
	Failed,
	Downloaded = Exists,
	None = ReadyToDownload,
}
