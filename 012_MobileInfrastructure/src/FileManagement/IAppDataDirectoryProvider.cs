/*
 * Exposes two read-only directory path strings, AppDataDirectory and CacheDirectory.
 */
namespace Mobile.Infrastructure.FileManagement
{
    public interface IAppDataDirectoryProvider
    {
        string AppDataDirectory { get; }
        string CacheDirectory { get; }
    }
}
