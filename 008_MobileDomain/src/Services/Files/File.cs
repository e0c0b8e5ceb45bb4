/*
 * Holds a named file's bytes and reports whether they exceed a fixed size limit.
 */
namespace Mobile.Domain.Services.Files
{
    public class File : IFile
    {
        /// <summary>
        /// This is 10 × 1024 × 1024 bytes. A file of exactly this size passes, because the check is
        /// strictly greater.
        /// </summary>
        public int MaxFileSizeInBytes { get; } = 10485760; // 10MB
        public File(string name, byte[] data)
        {
            Name = name;
            Data = data;
        }

        public bool IsMaxFileSizeExceeded => Data.Length > MaxFileSizeInBytes;

        public string Name { get; }
        public byte[] Data { get; }
    }
}
