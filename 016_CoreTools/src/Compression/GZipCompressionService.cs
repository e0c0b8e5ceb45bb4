/*
 * Compresses and decompresses whole byte arrays in memory with GZip, and favours speed over size
 * when compressing.
 */
using System.IO.Compression;
using Core.Container;

namespace Core.Tools.Compression;

[Export(InstanceKind.Singleton, typeof(IGZipCompressionService))]
public class GZipCompressionService : IGZipCompressionService
{
    public byte[] Compress(byte[] bytes)
    {
        using var output = new MemoryStream();
        // leaveOpen keeps the output usable after the GZip stream is disposed, which writes its
        // final block. The array is read only after that.
        using (var gZip = new GZipStream(output, CompressionLevel.Fastest, leaveOpen: true))
        {
            gZip.Write(bytes, 0, bytes.Length);
        }

        return output.ToArray();
    }

    public byte[] Decompress(byte[] gZipBytes)
    {
        using var input = new MemoryStream(gZipBytes);
        using var gZip = new GZipStream(input, CompressionMode.Decompress);
        using var output = new MemoryStream();
        gZip.CopyTo(output);
        return output.ToArray();
    }
}
