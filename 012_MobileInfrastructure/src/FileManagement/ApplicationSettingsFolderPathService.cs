/*
 * Resolves folder paths under the app-data and cache directories supplied by the injected
 * provider, and creates the folders on demand through the file service. Settings folders live
 * under app data and fail loudly with an exception. Cache folders fail softly by logging and
 * returning null, so callers of the two public getters must expect different failure behaviour.
 */
using System.IO;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Exceptions;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.FileManagement
{
    [Export(typeof(IApplicationSettingsFolderPathService))]
    public sealed class ApplicationSettingsFolderPathService : IApplicationSettingsFolderPathService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ApplicationSettingsFolderPathService");
        private readonly IAppDataDirectoryProvider _appDataFolderPathService;
        private readonly IFileService _fileService;

        public ApplicationSettingsFolderPathService(IAppDataDirectoryProvider appDataFolderPathService,
            IFileService fileService)
        {
            _appDataFolderPathService = appDataFolderPathService;
            _fileService = fileService;
        }

        public string GetOrCreateGUISettingsFolder()
        {
            return GetOrCreateSettingsFolder("GUISettings");
        }

        public string GetOrCreateBrokerConfigurationFolder()
        {
            // Returns null instead of throwing when the folder cannot be created, so callers must
            // check the result.
            return GetOrCreateCacheFolder("BrokerConfiguration");
        }

        public string GetSettingsDirectory()
        {
            // Only builds the path; unlike the other getters it never creates the directory.
            return Path.Combine(_appDataFolderPathService.AppDataDirectory, "Settings");
        }

        private string GetOrCreateSettingsFolder(string folderName)
        {
            string folderPath = Path.Combine(_appDataFolderPathService.AppDataDirectory, folderName);
            // A false result from the file service is treated as a failed creation and reported as
            // a probable full disk.
            if (!_fileService.CreateDirectoryIfNeeded(folderPath))
                throw new ProbablyDiskFullIOException();

            return folderPath;
        }

        private string GetOrCreateCacheFolder(string folderName)
        {
            string folderPath = Path.Combine(_appDataFolderPathService.CacheDirectory, folderName);
            if (!_fileService.CreateDirectoryIfNeeded(folderPath))
            {
                _logger.Warn("Failed to create directory: " + folderPath);
                return null;
            }

            return folderPath;
        }
    }
}
