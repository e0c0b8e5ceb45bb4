/*
 * Declares a disposable zip archive held in memory that takes text or byte entries and hands back
 * its bytes as an ArraySegment.
 */
using System.Text;

namespace Mobile.Infrastructure.Api.Services;

public interface IInMemoryZipArchive : IDisposable
{
    void AddStringData(string entryName, string data, Encoding encoding);
    void AddFile(string entryName, byte[] data);
    ArraySegment<byte> CloseAndGetBuffer();
}
