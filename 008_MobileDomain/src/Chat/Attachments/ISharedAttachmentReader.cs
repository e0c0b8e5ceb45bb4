/*
 * Returns a file object for a uri string.
 */
using Mobile.Domain.Services.Files;

namespace Mobile.Domain.Chat.Attachments;

public interface ISharedAttachmentReader
{
	IFile GetFile(string uri);
}
