/*
 * Turns a server's proxy list into a proxy configuration stamped with the current UTC time and the
 * client IP. TryGetProxyListAsync waits for the network, then downloads from the URL provider's
 * list URL using the settings' timeout. It hands the result to UpdateConfigurationAsync, which can
 * also be called on its own with an existing list. Checks run in parallel through the job
 * execution strategy and give a nullable bool for each proxy.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Time;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Network;
using Mobile.Infrastructure.Server.Connections.BestProxy;
using Mobile.Infrastructure.Server.Connections.BestProxy.Measure;

namespace Mobile.Infrastructure.Connection.BestProxy.Core
{
    /// <summary>
    /// Gets the proxy list of one server from its list URL once the network is connected, and
    /// checks the proxies that ask for it (ForceIp): each such proxy is checked with the first
    /// timeout and, when none of them answers, once more with the second. Proxies found invalid
    /// are dropped, unless that would leave no proxy at all.
    /// </summary>
    public abstract class ProxyListDownloadManager : IProxyListDownloadManager
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ProxyListDownloadManager));

        private readonly IForceIpProxyChecker _forceIpProxyChecker;
        private readonly IProxyListDownloaderFactory _proxyListDownloaderFactory;
        private readonly IBpaUrlProvider _bpaUrlProvider;
        private readonly INetworkStateBecomesConnectedProvider _networkStateBecomesConnectedProvider;
        private readonly IJobExecutionStrategy _jobExecutionStrategy;
        private readonly IStopwatchFactory _stopwatchFactory;
        private readonly IProxyListDownloadManagerSettingsProvider _settings;

        protected ProxyListDownloadManager(
            IForceIpProxyChecker forceIpProxyChecker,
            IProxyListDownloaderFactory proxyListDownloaderFactory,
            IBpaUrlProvider bpaUrlProvider,
            INetworkStateBecomesConnectedProvider networkStateBecomesConnectedProvider,
            IJobExecutionStrategy jobExecutionStrategy,
            IStopwatchFactory stopwatchFactory,
            IProxyListDownloadManagerSettingsProvider proxyListDownloadManagerSettingsProvider)
        {
            _forceIpProxyChecker = forceIpProxyChecker;
            _proxyListDownloaderFactory = proxyListDownloaderFactory;
            _bpaUrlProvider = bpaUrlProvider;
            _networkStateBecomesConnectedProvider = networkStateBecomesConnectedProvider;
            _jobExecutionStrategy = jobExecutionStrategy;
            _stopwatchFactory = stopwatchFactory;
            _settings = proxyListDownloadManagerSettingsProvider;
        }

        public async Task<IProxyConfiguration> UpdateConfigurationAsync(IProxyInfo[] proxyList, string clientIp, IPublicCancellationToken cancellationToken)
        {
            var stopwatch = _stopwatchFactory.Create();
            // Only proxies flagged ForceIp are checked; all other proxies are always kept.
            var proxiesToCheck = proxyList.Where(proxy => proxy.ForceIp).ToArray();
            var invalidProxies = Array.Empty<IProxyInfo>();

            if (proxiesToCheck.Length > 0)
            {
                var results = await CheckAsync(proxiesToCheck, _settings.FirstTimeout, cancellationToken);
                // The retry runs when no result is true, which covers results that are all false
                // or all null. It is skipped after cancellation, and the second round's results
                // replace the first round's.
                if (results.All(result => result.Result != true) && !cancellationToken.IsCanceled)
                {
                    results = await CheckAsync(proxiesToCheck, _settings.SecondTimeout, cancellationToken);
                }

                // Only an explicit false marks a proxy invalid; a null result keeps it. Example:
                // four proxies, two of them ForceIp. The first round gives null and false, so no
                // result is true and the retry runs. The retry gives true and false, so one proxy
                // is dropped and three are kept.
                invalidProxies = results.Where(result => result.Result == false).Select(result => result.Parameter).ToArray();
            }

            // Except compares with the proxies' own equality and yields distinct items, so an
            // entry repeated in the list appears once.
            var validProxies = proxyList.Except(invalidProxies).ToArray();
            if (validProxies.Length == 0)
            {
                // When every proxy is found invalid, the whole list is kept. The configuration is
                // therefore empty only when the input list was empty.
                validProxies = proxyList;
            }

            _logger.Info($"Proxy list updated in {stopwatch.Elapsed.TotalMilliseconds:0} ms: {validProxies.Length} of {proxyList.Length} proxies kept");
            return new ProxyConfiguration(DateTime.UtcNow, clientIp, validProxies);
        }

        public async Task<IProxyConfiguration> TryGetProxyListAsync(IPublicCancellationToken cancellationToken)
        {
            var becomesConnected = _networkStateBecomesConnectedProvider.BecomesConnected;
            if (!becomesConnected.IsCompleted)
            {
                var cancelled = Task.Delay(System.Threading.Timeout.Infinite, cancellationToken.SystemThreadingToken);
                await Task.WhenAny(becomesConnected, cancelled);
            }

            // Also reached when the wait ended by cancellation, because WhenAny does not throw for
            // the cancelled delay.
            if (cancellationToken.IsCanceled)
            {
                return null;
            }

            var url = _bpaUrlProvider.ProxyListUrl;
            var downloaded = await _proxyListDownloaderFactory.Create().GetProxyListAsync(url, _settings.DownloadPlistTimeout, cancellationToken);
            // A missing list and a cancelled download both log the URL and return null.
            if (downloaded == null || cancellationToken.IsCanceled)
            {
                _logger.Warn($"No proxy list from {url}");
                return null;
            }

            return await UpdateConfigurationAsync(downloaded.ProxyInfos, downloaded.ClientIp, cancellationToken);
        }

        private Task<JobResult<IProxyInfo, bool?>[]> CheckAsync(IProxyInfo[] proxies, TimeSpan timeout, IPublicCancellationToken cancellationToken)
        {
            // Every proxy in one round is checked with the same timeout.
            return _jobExecutionStrategy.ExecuteAllParallelAsync(proxies, proxy => _forceIpProxyChecker.IsProxyValidAsync(proxy, timeout), cancellationToken);
        }
    }
}
