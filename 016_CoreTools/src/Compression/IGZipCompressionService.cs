namespace Core.Tools.Compression;

/// <summary>
/// Packs and unpacks bytes in the gzip format, e.g. for files of the local caches.
/// </summary>
public interface IGZipCompressionService
{
    byte[] Compress(byte[] bytes);

    byte[] Decompress(byte[] gZipBytes);
}
