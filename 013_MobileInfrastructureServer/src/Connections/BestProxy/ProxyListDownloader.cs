/*
 * Downloads the proxy list from a URL, honouring the given timeout and cancellation token, and
 * hands the text to the proxy cloud configuration parser. Parse and validation errors from the
 * parser propagate to the caller. Instances are created by ProxyListDownloaderFactory.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Connection.Http;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.BestProxy.Json;
using System;
using System.IO;
using System.Threading.Tasks;
#nullable enable
namespace Mobile.Infrastructure.Server.Connections.BestProxy
{
    public sealed class ProxyListDownloader : IProxyListDownloader
    {
        private readonly IDownloadService _downloadService;
        private readonly IProxyCloudConfigurationParser _proxyCloudConfigurationParser;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("ProxyListDownloader");

        public ProxyListDownloader(IProxyCloudConfigurationParser proxyCloudConfigurationParser,
            IDownloadService downloadService)
        {
            _proxyCloudConfigurationParser = proxyCloudConfigurationParser;
            _downloadService = downloadService;
        }
        public async Task<IProxyConfiguration> GetProxyListAsync(string url, TimeSpan timeout,
            Core.Tools.Cancellation.IPublicCancellationToken cancellationToken)
        {
            string content = await _downloadService.DownloadAsStringAsync(url, "Proxy List", cancellationToken, timeout);
            // Content that HasChars rejects is logged and turned into an InvalidDataException, so
            // an empty body never reaches the parser.
            if (!content.HasChars())
            {
                _logger.Warn("Received empty response");
                throw new InvalidDataException("Received empty response");
            }
            // The full response is logged only when test tools are enabled.
            if (TestTools.AreEnabled)
                _logger.Info($"Received proxy list response: \n{content}.");
            return _proxyCloudConfigurationParser.Parse(content);
        }
    }
}
