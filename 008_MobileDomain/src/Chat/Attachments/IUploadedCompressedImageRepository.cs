/*
 * Adds a file by long id asynchronously and exposes images keyed by long.
 */
using Mobile.Domain.Services.Files;

namespace Mobile.Domain.Chat.Attachments;

public interface IUploadedCompressedImageRepository
{
	IReadOnlyDictionary<long, byte[]> Images { get; }

	Task AddAsync(long fileId, IFile file);
}
