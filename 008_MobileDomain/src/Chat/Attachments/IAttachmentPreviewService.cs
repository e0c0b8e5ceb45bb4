/*
 * Previews a file asynchronously, given its location string.
 */
namespace Mobile.Domain.Chat.Attachments;

public interface IAttachmentPreviewService
{
	Task PreviewAsync(string fileLocation);
}
