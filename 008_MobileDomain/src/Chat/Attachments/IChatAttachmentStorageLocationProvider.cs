/*
 * Exposes the storage location for chat attachments as a string.
 */
namespace Mobile.Domain.Chat.Attachments
{
	public interface IChatAttachmentStorageLocationProvider
	{
		string Location { get; }
	}
}
