/*
 * Measures a proxy's latency through a two-step HTTP exchange. GetLatencyInfo downloads a JSON
 * object from the configured tests URL, reads the URL stored under the given host name, then
 * downloads that URL and translates it into a connections collection. The result pairs the
 * duration of the first download with that collection. A null download or a missing host yields
 * null. Both downloads pass PublicCancellationToken.None.
 */
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Connection.Http;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Server.Connections.BestProxy.Measure.ConnectionsInfo;

namespace Mobile.Infrastructure.Server.Connections.BestProxy.Measure
{
    [Export(typeof(IFakeProxyLatencyMeasurer))]
    public sealed class NewBpaFakeProxyLatencyMeasurer : IFakeProxyLatencyMeasurer
    {
        private readonly IBuildConfiguration _buildConfiguration;
        private readonly IDownloadService _downloadService;
        private readonly IProxyConnectionsInfoTranslator _proxyConnectionsInfoTranslator;
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("NewBpaFakeProxyLatencyMeasurer");

        public NewBpaFakeProxyLatencyMeasurer(IProxyConnectionsInfoTranslator proxyConnectionsInfoTranslator,
            IBuildConfiguration buildConfiguration, IDownloadService downloadService)
        {
            _proxyConnectionsInfoTranslator = proxyConnectionsInfoTranslator;
            _buildConfiguration = buildConfiguration;
            _downloadService = downloadService;
        }
        public async Task<IAdvancedLatencyInfo?> GetLatencyInfo(string host)
        {
            DateTime startTime = DateTime.UtcNow;
            string? latencyResponse =
                await _downloadService.DownloadAsStringAsync(_buildConfiguration.NewBpaConnectionsTestUrl,
                    "BPA Latency", PublicCancellationToken.None);
            if (latencyResponse is null)
            {
                return null;
            }

            // The end time is taken right after the first download, so the reported latency covers
            // only that request and not the later connections download.
            DateTime endTime = DateTime.UtcNow;

            // The host's value must be a JSON string; a missing host or a non-string value falls
            // through to null. Malformed JSON makes JsonNode.Parse throw.
            if (JsonNode
                    .Parse(latencyResponse)?[host] is JsonValue hostValue
                && hostValue.TryGetValue(out string? url))
            {
                _logger.Info($"GET {url} for proxy {host}");
                var result = await GetConnections(url);
                return result is not null ? new AdvancedLatencyInfo(endTime - startTime, result) : null;
            }

            return null;
        }

        private async Task<IProxyConnectionsCollection?> GetConnections(string url)
        {
            string? responseWithLatencyInfo =
                await _downloadService.DownloadAsStringAsync(url, "BPA Gettingg Connections",
                    PublicCancellationToken.None);
            return responseWithLatencyInfo is not null
                ? _proxyConnectionsInfoTranslator.Translate(responseWithLatencyInfo)
                : null;
        }
    }
}
