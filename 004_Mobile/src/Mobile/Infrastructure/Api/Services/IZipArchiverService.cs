/*
 * Declares zip operations: building an archive as an ArraySegment from a named binary or text
 * file, unzipping a byte array into a byte array, and creating an IInMemoryZipArchive for adding
 * entries one by one.
 */
using System.Text;

namespace Mobile.Infrastructure.Api.Services;

public interface IZipArchiverService
{
    ArraySegment<byte> CreateZipFileContainsBinaryFile(string fileName, byte[] data);
    ArraySegment<byte> CreateZipFileContainsTextFile(string fileName, string text, Encoding encoding);
    byte[] UnzipBytesViaInflater(byte[] zippedBytes);
    IInMemoryZipArchive CreateInMemoryZipArchive();
}
