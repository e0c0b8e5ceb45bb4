using System.IO;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.FileManagement
{
    /// <summary>
    /// The light deals and trade statistics caches live in the cache folder, so the OS may remove them
    /// between runs.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IDealsCacheFolderPathService), typeof(ITradeStatisticCacheFolderPathService))]
    public sealed class CacheFolderPathService : IDealsCacheFolderPathService, ITradeStatisticCacheFolderPathService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("CacheFolderPathService");
        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
        private readonly IFileService _fileService;

        public CacheFolderPathService(IAppDataDirectoryProvider appDataDirectoryProvider, IFileService fileService)
        {
            _appDataDirectoryProvider = appDataDirectoryProvider;
            _fileService = fileService;
        }

        public string GetLightDealsCacheFolder() => GetOrCreateCacheFolder("LightDeals");

        public string GetStatisticCacheFolder() => GetOrCreateCacheFolder("TradeStatistics");

        /// <summary>
        /// Creates the folder when it is missing. The path is returned even when that fails (the
        /// failure is logged), and reading or writing the cache then fails in the cache itself.
        /// </summary>
        private string GetOrCreateCacheFolder(string folderName)
        {
            var folderPath = Path.Combine(_appDataDirectoryProvider.CacheDirectory, folderName);
            if (!_fileService.CreateDirectoryIfNeeded(folderPath))
            {
                _logger.Warn("Failed to create directory: " + folderPath);
            }

            return folderPath;
        }
    }
}
