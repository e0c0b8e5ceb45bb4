using System.Threading.Tasks;

namespace Mobile.Droid.Infrastructure.Chat.Attachments
{
	/// <summary>
	/// The device's Downloads collection: chat attachments saved there and read back by URI.
	/// </summary>
	public interface IMediaStoreDownloadsCollectionService
	{
		/// <summary>
		/// The URI of the saved file, or null when it could not be saved.
		/// </summary>
		Task<string> AddFile(string fileName, byte[] bytes);

		bool IsUriAvailable(string uri);

		Task<byte[]> GetContent(string uri);
	}
}
