/*
 * Gives the folder for cached chart bars: TrendBars under the app's cache directory, created on
 * demand. A creation failure is only logged as a warning, and the path is still returned. Callers
 * must therefore cope with a folder that does not exist.
 */
using System.IO;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Infrastructure.Server.Trendbars;

namespace Mobile.Infrastructure.FileManagement
{
    /// <summary>
    /// The chart caches live in the cache folder, like the deals caches, so the OS may remove them
    /// between runs.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(ITrendBarsCachePathService))]
    public sealed class TrendBarsCachePathService : ITrendBarsCachePathService
    {
        private const string FolderName = "TrendBars";

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TrendBarsCachePathService));
        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
        private readonly IFileService _fileService;

        public TrendBarsCachePathService(IAppDataDirectoryProvider appDataDirectoryProvider, IFileService fileService)
        {
            _appDataDirectoryProvider = appDataDirectoryProvider;
            _fileService = fileService;
        }

        public string GetOrCreateTrendBarCacheFolderPath()
        {
            var folderPath = Path.Combine(_appDataDirectoryProvider.CacheDirectory, FolderName);
            // This runs on every request, so a folder removed by the OS between calls is created
            // again.
            if (!_fileService.CreateDirectoryIfNeeded(folderPath))
            {
                _logger.Warn("Failed to create directory: " + folderPath);
            }

            return folderPath;
        }
    }
}
