/*
 * Container-exported factory for ProxyListDownloader. It receives the parser and the download
 * service once, and each Create call returns a new downloader that shares those same two
 * dependencies.
 */
using Mobile.Infrastructure.Server.Connections.BestProxy.Json;
using Core.Container;
using Mobile.Connection.Http;
#nullable enable
namespace Mobile.Infrastructure.Server.Connections.BestProxy
{
	[Export(typeof(IProxyListDownloaderFactory))]
	public class ProxyListDownloaderFactory : IProxyListDownloaderFactory
	{
		private readonly IDownloadService _downloadService;
		private readonly IProxyCloudConfigurationParser _proxyCloudConfigurationParser;
		

		public ProxyListDownloaderFactory(
			IProxyCloudConfigurationParser proxyCloudConfigurationParser,
			IDownloadService downloadService)
		{
			_proxyCloudConfigurationParser = proxyCloudConfigurationParser;
			_downloadService = downloadService;
		}

		public IProxyListDownloader Create()
		{
			return new ProxyListDownloader(_proxyCloudConfigurationParser, _downloadService);
		}
	}
}
