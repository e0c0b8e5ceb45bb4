/*
 * Checks whether a proxy answers correctly at its "connections" endpoint. The URL comes from
 * IConnectionsRequestGenerator, the body is downloaded with IDownloadService, and
 * IProxyInfoConnectionsValidator judges it. For force-IP proxies it first resolves the host name
 * with IDnsResolver and tries each address, then falls back to the host name or the stored IP
 * address. The result is three-valued: true or false from the validator, or null when no answer
 * could be obtained.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Core.Tools.Extensions;
using Mobile.Connection.Http;
using Mobile.Domain.Connection;
using Mobile.Infrastructure.Connection.BestProxy;
using Mobile.ViewModels.Services;

namespace Mobile.Infrastructure.Connection {
    
    [Export(typeof(IForceIpProxyChecker))]
    public class ForceIpProxyChecker: IForceIpProxyChecker {

        /// <summary>
        /// iOS checks use https on 9443 and other platforms use http on 9444.
        /// </summary>
        private const int HttpsPort = 9443;
        private const int HttpPort = 9444;
        private const string Https = "https";
        private const string Http = "http";

        private static readonly ILogger _logger = LoggerFactory.GetClassLogger();
        private readonly IDnsResolver _dnsResolver;
        private readonly IDownloadService _downloadService;
        private readonly IPlatformKindProvider _platformKindProvider;
        private readonly IConnectionsRequestGenerator _requestGenerator;
        private readonly IProxyInfoConnectionsValidator _validator;
        
        public ForceIpProxyChecker(IPlatformKindProvider platformKindProvider, IConnectionsRequestGenerator requestGenerator, IDownloadService downloadService, 
                IProxyInfoConnectionsValidator validator, IDnsResolver dnsResolver) {
            _platformKindProvider   = platformKindProvider;
            _requestGenerator       = requestGenerator;
            _downloadService        = downloadService;
            _validator              = validator;
            _dnsResolver            = dnsResolver;
        }

        public async Task<bool?> IsProxyValidAsync(IProxyInfo proxyInfo, TimeSpan timeout) {
            // With neither a host name nor an IP address there is nothing to check, so the result
            // is null rather than false.
            if (!proxyInfo.HostName.HasChars() && !proxyInfo.IPAddress.HasChars()) {
                _logger.Warn("Could not resolve IP address for proxy " + (proxyInfo.HostName ?? proxyInfo.FriendlyName));
                return null;
            }

            // Addresses are tried in the order the resolver returns them. The first that validates
            // as true is written back to proxyInfo.IPAddress. An address giving false or null
            // moves on to the next one.
            if (proxyInfo.ForceIp && proxyInfo.HostName.HasChars()) {
                // Если прокси с включенной опцией force ip, мы проверяем все доступные IP. 
                var ipAddresses = (await _dnsResolver.GetIPAddressListAsync(proxyInfo.HostName)).Where(ip => ip.HasChars());
                foreach (var ipAddress in ipAddresses) {
                    var result = await CheckSingleProxyAsync(ipAddress, timeout);
                    if (result == true) {
                        proxyInfo.IPAddress = ipAddress;
                        return true;
                    }
                }
            }

            // Reached when force-IP is off or no resolved address passed. The host name wins over
            // IPAddress, so when both are set the stored IP is not checked here.
            if (proxyInfo.HostName.HasChars()) {
                return await CheckSingleProxyAsync(proxyInfo.HostName, timeout);
            }
            if (proxyInfo.IPAddress.HasChars()) {
                return await CheckSingleProxyAsync(proxyInfo.IPAddress, timeout);
            }
            return false;
        }

        private string GetUrl(string host) {
            var scheme = Http;
            var port = HttpPort;

            if (_platformKindProvider.IsIos) {
                // В ios используем https
                scheme = Https;
                port = HttpsPort;
            }

            return _requestGenerator.GenerateUrl(scheme, host, port);
        }

        /// <summary>
        /// Exceptions from building the URL, downloading or validating are logged and turned into
        /// null, so one bad address does not stop the force-IP loop.
        /// </summary>
        private async Task<bool?> CheckSingleProxyAsync(string host, TimeSpan timeout) {
            try {
                return await CheckUrlAsync(GetUrl(host), timeout);
            }
            catch (Exception ex) {
                _logger.Warn(ex, $"Exception happened while checking connections at ({host}).");
                return null;
            }
        }

        private async Task<bool?> CheckUrlAsync(string url, TimeSpan timeout) {
            // PublicCancellationToken.None is passed, so only the timeout limits the download.
            var response = await _downloadService.DownloadAsStringAsync(url, "Check proxy", PublicCancellationToken.None, timeout);
            // A null or empty body means no answer, which gives null rather than false.
            if (!response.HasChars()) {
                return default(bool?);
            }
            return _validator.IsValid(response);
        }
    }
}
