/*
 * Reads a cache file by path into a result whose state names the outcome.
 */
namespace Mobile.Infrastructure.Server.Repositories.Caching
{
    public interface ICacheFileStorageReader<TProtoObject>
    {
        CacheFileReadResult<TProtoObject> Read(string filePath);
    }

    public enum CacheReadResultState
    {
        ReadSuccessfully,
        FileNotFound,
        FileCorrupted,
        /// <summary>
        /// Alias of ReadSuccessfully; both names hold the same underlying value.
        /// </summary>
        Success = ReadSuccessfully,
        ProtectionDataIsMissed
    }
}
