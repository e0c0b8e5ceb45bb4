/*
 * Fetches the maintenance-period JSON from the build configuration's MaintenanceUrl through the
 * download service, and deserializes it into a MaintenancePeriodInfo. A null download result and
 * an exception thrown during deserialization both give null, so callers must treat null as no
 * period information.
 */
using System;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Connection.Http;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.JsonSerialization;
using Mobile.Infrastructure.Server.Connection.Maintenance;

namespace Mobile.Infrastructure.Maintenance
{
    [Export(typeof(IMaintenancePeriodJsonDownloader))]
    public class MaintenancePeriodJsonDownloader : IMaintenancePeriodJsonDownloader
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IDownloadService _downloadService;
        private readonly IJsonSerializationService _jsonSerializationService;
        /// <summary>
        /// One logger is shared by all instances of this class.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MaintenancePeriodJsonDownloader");

        public MaintenancePeriodJsonDownloader(IDownloadService downloadService, IBuildConfiguration buildConfiguration, IJsonSerializationService jsonSerializationService)
        {
            _downloadService = downloadService;
            _buildConfiguration = buildConfiguration;
            _jsonSerializationService = jsonSerializationService;
        }

        public async Task<IMaintenancePeriodInfo> GetPeriodInfo(IPublicCancellationToken cancellationToken)
        {
            _logger.Info("Downloading maintenance period json");
            var maintenanceJsonStr = await _downloadService.DownloadAsStringAsync(_buildConfiguration.MaintenanceUrl, "Maintenance Period", cancellationToken);
            // Logs the raw body before the null check, so an empty download is still recorded.
            _logger.Info("maintenance period json: " + maintenanceJsonStr);
            if (maintenanceJsonStr == null)
            {
                return null;
            }
            try
            {
                // Deserializes into the concrete class because an interface cannot be created; the
                // result is returned as IMaintenancePeriodInfo.
                return _jsonSerializationService.Deserialize<MaintenancePeriodInfo>(maintenanceJsonStr);
            }
            catch (Exception e)
            {
                // The exception goes to the Info log, followed by a developer error message,
                // before null is returned.
                _logger.Info(e);
                _logger.DevError("Exception during deserialize maintenance period json");

                return null;
            }
        }
    }
}
