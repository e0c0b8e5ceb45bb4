using Core.Tools.Cancellation;

namespace Mobile.Connection.Http;

/// <summary>
/// Downloads over HTTP(S). Each method gives null when the download fails, instead of throwing;
/// operationName names the request in the logs.
/// </summary>
public interface IDownloadService
{
    Task<string?> DownloadPublicSettings(string uri, IPublicCancellationToken cancellationToken);

    Task<byte[]?> DownloadAsByteArrayAsync(string uri, string operationName, IPublicCancellationToken cancellationToken);

    Task<string?> DownloadAsStringAsync(string uri, string operationName, IPublicCancellationToken cancellationToken, TimeSpan? timeout = null);
}
