/*
 * Exposes the MAUI app-data and cache directory paths through an exported interface, reading them
 * from the platform on every access.
 */
using Core.Container;

namespace Mobile.Infrastructure.FileManagement
{
    [Export(typeof(IAppDataDirectoryProvider))]
    public class AppDataDirectoryProvider : IAppDataDirectoryProvider
    {
        public string AppDataDirectory => Microsoft.Maui.Storage.FileSystem.AppDataDirectory;
        public string CacheDirectory => Microsoft.Maui.Storage.FileSystem.CacheDirectory;
    }
}
