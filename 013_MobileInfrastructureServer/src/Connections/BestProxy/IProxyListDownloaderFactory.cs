/*
 * Factory that creates proxy list downloader instances on demand.
 */
namespace Mobile.Infrastructure.Server.Connections.BestProxy;

public interface IProxyListDownloaderFactory
{
    IProxyListDownloader Create();
}
