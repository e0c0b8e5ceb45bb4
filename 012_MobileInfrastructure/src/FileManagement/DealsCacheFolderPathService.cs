using System.IO;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.FileManagement
{
    /// <summary>
    /// The light deals cache lives in the cache folder, so the OS may remove it between runs.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IDealsCacheFolderPathService))]
    public sealed class DealsCacheFolderPathService : IDealsCacheFolderPathService
    {
        private const string FolderName = "LightDeals";
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("DealsCacheFolderPathService");
        private readonly IAppDataDirectoryProvider _appDataDirectoryProvider;
        private readonly IFileService _fileService;

        public DealsCacheFolderPathService(IAppDataDirectoryProvider appDataDirectoryProvider, IFileService fileService)
        {
            _appDataDirectoryProvider = appDataDirectoryProvider;
            _fileService = fileService;
        }

        /// <summary>
        /// Creates the folder when it is missing. The path is returned even when that fails (the
        /// failure is logged), and reading or writing the cache then fails in the cache itself.
        /// </summary>
        public string GetLightDealsCacheFolder()
        {
            var folderPath = Path.Combine(_appDataDirectoryProvider.CacheDirectory, FolderName);
            if (!_fileService.CreateDirectoryIfNeeded(folderPath))
            {
                _logger.Warn("Failed to create directory: " + folderPath);
            }

            return folderPath;
        }
    }
}
