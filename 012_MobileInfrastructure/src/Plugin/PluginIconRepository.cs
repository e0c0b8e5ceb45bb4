/*
 * Caches plugin icon bytes in memory, keyed by URI, and downloads on a cache miss. Concurrent
 * callers may download the same URI twice; the later result replaces the earlier one and a warning
 * is logged. A null download is not cached, so a later call for that URI tries again.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Connection.Http;
using Mobile.Domain.Plugin;

namespace Mobile.Infrastructure.Plugin;

[Export(typeof(IPluginIconRepository))]
public class PluginIconRepository : IPluginIconRepository
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(PluginIconRepository));
    private readonly IDownloadService _downloadService;
    /// <summary>
    /// A concurrent dictionary keeps lookups and inserts consistent across threads, but it does not
    /// stop two threads from downloading the same URI.
    /// </summary>
    private readonly ConcurrentDictionary<string, byte[]> _imageCollection = new();

    public PluginIconRepository(IDownloadService downloadService)
    {
        _downloadService = downloadService;
    }

    public async ValueTask<byte[]> GetImageAsync(string uri, IPublicCancellationToken cancellationToken)
    {
        // A cache hit completes synchronously, which is why the method returns ValueTask.
        if (_imageCollection.TryGetValue(uri, out var image))
        {
            return image;
        }

        return await DownloadImageAndAddToCacheAsync(uri, cancellationToken);
    }

    private async Task<byte[]> DownloadImageAndAddToCacheAsync(string uri, IPublicCancellationToken cancellationToken)
    {
        var imageBytes = await _downloadService.DownloadAsByteArrayAsync(uri, "Download plugin icon", cancellationToken);

        if (imageBytes != null)
        {
            // The update callback runs only if another caller cached this URI while the download
            // was in progress. The newly downloaded bytes then replace the cached entry.
            _imageCollection.AddOrUpdate(uri, imageBytes, (_, _) =>
            {
                _logger.Warn("We've downloaded the image which is already in cache. Probably this is undesired and should be fixed someday");
                return imageBytes;
            });

            return imageBytes.NotNull();
        }

        _logger.Error($"Plugin image downloaded from uri {uri} is null for some reason");
        // An empty array is returned but not stored, so callers get a non-null value and the next
        // request retries the download.
        return System.Array.Empty<byte>();
    }
}
