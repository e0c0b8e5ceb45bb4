/*
 * Compresses image bytes asynchronously using the given options.
 */
namespace Mobile.Domain.Chat.Attachments;

public interface ICompressImageService
{
	Task<byte[]> CompressAsync(byte[] content, CompressImageOptions options);
}
