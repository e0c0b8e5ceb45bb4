/*
 * Saves, reads and prepares attachment files by name; only FileExists is synchronous.
 */
namespace Mobile.Domain.Chat.Attachments
{
	public interface IChatAttachmentStorage
	{
		Task SaveAsync(string fileName, byte[] bytes);

		bool FileExists(string fileName);

		Task<string> PrepareFileToOpen(string fileName);

		Task<byte[]> GetContentAsync(string fileName);
	}
}
