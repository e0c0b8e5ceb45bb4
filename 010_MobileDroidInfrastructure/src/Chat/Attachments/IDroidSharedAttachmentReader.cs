using Mobile.Domain.Services.Files;

namespace Mobile.Droid.Infrastructure.Chat.Attachments
{
	/// <summary>
	/// Reads a file another app shared with this one (a content or file URI).
	/// </summary>
	public interface IDroidSharedAttachmentReader
	{
		/// <summary>
		/// Null when the URI cannot be read.
		/// </summary>
		IFile GetFile(string uri);

		bool IsOctetStream(string uri);
	}
}
