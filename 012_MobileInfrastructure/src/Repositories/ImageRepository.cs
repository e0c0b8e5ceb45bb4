/*
 * Caches downloaded image bytes per URI through weak references, so the garbage collector may
 * reclaim them and a later request then downloads again. Both a missing entry and a collected
 * target lead to DownloadImageAndAddToCacheAsync. A null download result is returned but not
 * cached, so the next call retries the download.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Connection.Http;
using Mobile.Domain.Repositories;

namespace Mobile.Infrastructure.Repositories;

[Export(typeof(IImageRepository))]
public class ImageRepository: IImageRepository
{
	private readonly Dictionary<string, WeakReference> _imageCollection = new();
	private readonly IDownloadService _downloadService;

	public ImageRepository(IDownloadService downloadService)
	{
		_downloadService = downloadService;
	}

	public async Task<byte[]> GetImageAsync(string uri, IPublicCancellationToken cancellationToken)
	{
		if (!_imageCollection.TryGetValue(uri, out var value))
		{
			return await DownloadImageAndAddToCacheAsync(uri, cancellationToken);
		}

		if (value.Target == null)
		{
			return await DownloadImageAndAddToCacheAsync(uri, cancellationToken);
		}

		return value.Target as byte[];
	}

	private async Task<byte[]?> DownloadImageAndAddToCacheAsync(string uri, IPublicCancellationToken cancellationToken)
	{
		var downloadBytes = await _downloadService.DownloadAsByteArrayAsync(uri, "Download image", cancellationToken);

		if (downloadBytes != null)
		{
			// Replaces any earlier entry for this URI, including one whose target has been
			// collected.
			_imageCollection[uri] = new WeakReference(downloadBytes);
		}

		return downloadBytes;
	}
}
