/*
 * Picked file with a name, raw bytes, a size limit in bytes and a flag for whether that limit was
 * exceeded.
 */
namespace Mobile.Domain.Services.Files
{
    public interface IFile
    {
        bool IsMaxFileSizeExceeded { get; }

        string Name { get; }
        byte[] Data { get; }

        int MaxFileSizeInBytes { get; }
    }
}
