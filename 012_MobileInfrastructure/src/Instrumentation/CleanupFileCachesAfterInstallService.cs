/*
 * Clears the trade statistic cache folder during construction and then sets a memento flag, so
 * that later constructions skip the clean-up.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.FileManagement;
using Mobile.Domain.Application;

namespace Mobile.Infrastructure.Instrumentation;

[Export(InstanceKind.Singleton, typeof(ICleanupFileCachesAfterInstallService))]
public class CleanupFileCachesAfterInstallService : ICleanupFileCachesAfterInstallService
{
	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(CleanupFileCachesAfterInstallService));

	public CleanupFileCachesAfterInstallService(CleanupFileCachesMemento cleanupFileCachesMemento,
		IFileService fileService,
		ITradeStatisticCacheFolderPathService tradeStatisticCacheFolderPathService)
	{
		// The clean-up runs only while the memento flag is false, and the flag is set only after
		// the clean-up call has returned.
		if (cleanupFileCachesMemento.WasCleanedUp)
		{
			return;
		}
		
		_logger.Info("Clean up file caches");

		fileService.TryCleanDirectory(tradeStatisticCacheFolderPathService.GetStatisticCacheFolder());
		
		cleanupFileCachesMemento.WasCleanedUp = true;
	}
}
