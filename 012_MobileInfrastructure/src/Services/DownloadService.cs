/*
 * Downloads content over HTTP for derived platform classes, which supply only how a response body
 * becomes bytes. All three public methods share one lazily created platform client. Each returns
 * null after logging when the status is unsuccessful or anything throws, and disposes the response
 * in a finally block. Public settings use a fixed 24-second timeout. Byte and string downloads go
 * through GetWithIgnoreCertificateValidationAsync, which escapes the URI and returns as soon as
 * headers arrive, so the body is read inside the try before disposal.
 */
using System.Runtime.CompilerServices;
using Core.Tools.Exceptions;
using Core.Tools.Extensions;
using Core.Tools.Application.Instrumentation;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Cancellation;
using Mobile.Infrastructure.Network;
using static Core.Tools.Extensions.NumberToTimeSpanExtensions;

namespace Mobile.Infrastructure.Services
{
    public abstract class DownloadService : Mobile.Connection.Http.IDownloadService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(DownloadService));
        /// <summary>
        /// Applies only to DownloadPublicSettings; the other downloads pass their own optional
        /// timeout, or null in the byte case.
        /// </summary>
        private const int TimeoutInSeconds = 24;
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly IStopwatchMeasurementsService _stopwatchMeasurementsService;
        private IHttpClient? _httpClient;

        protected DownloadService(IHttpClientFactory httpClientFactory, IStopwatchMeasurementsService stopwatchMeasurementsService)
        {
            _httpClientFactory = httpClientFactory;
            _stopwatchMeasurementsService = stopwatchMeasurementsService;
        }

        /// <summary>
        /// Created on first use and reused for every later request on this instance.
        /// </summary>
        private IHttpClient HttpClient => this._httpClient ??= this._httpClientFactory.CreatePlatformSpecificClient();

        public async Task<string?> DownloadPublicSettings(string uri, IPublicCancellationToken cancellationToken)
        {
            HttpResponseMessage? response = null;

            try
            {
                // The URI is sent as given here, without the escaping applied on the other paths.
                response = await HttpClient.GetAsync(uri, TimeoutInSeconds.Seconds(), "Public Settings", cancellationToken.SystemThreadingToken);

                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();
                }

                _logger.Info($"Failed. Status: `{response.StatusCode}`");

                return null;
            }
            catch (Exception exception)
            {
                _logger.Info("DownloadPublicSettings error");
                LogException(uri, exception);

                return null;
            }
            finally
            {
                response?.Dispose();
            }
        }

        public async Task<byte[]?> DownloadAsByteArrayAsync(string uri, string operationName, IPublicCancellationToken cancellationToken)
        {
            HttpResponseMessage? response = null;

            try
            {
                // A null timeout is passed, so this path sets no limit of its own.
                response = await GetWithIgnoreCertificateValidationAsync(uri, operationName, cancellationToken, null);

                if (response.IsSuccessStatusCode)
                {
                    return await GetBytes(response);
                }

                _logger.Info($"Failed. Status: `{response.StatusCode}`");

                return null;
            }
            catch (Exception exception)
            {
                LogException(uri, exception);

                return null;
            }
            finally
            {
                response?.Dispose();
            }
        }

        /// <summary>
        /// Implemented per platform; called only after a success status, while the response is
        /// still undisposed.
        /// </summary>
        protected abstract Task<byte[]> GetBytes(HttpResponseMessage response);

        public Task<string?> DownloadAsStringAsync(string uri, string operationName, IPublicCancellationToken cancellationToken, TimeSpan? timeout = null)
        {
            // Reuses the generic path with a string reader, so the timeout and measurement logic
            // are shared.
            return DownloadDataAsync(uri, operationName, cancellationToken, (content) => content.ReadAsStringAsync(), timeout);
        }

        private async Task<T?> DownloadDataAsync<T>(
            string uri,
            string operationName,
            IPublicCancellationToken cancellationToken,
            Func<HttpContent, Task<T>> contentReader,
            TimeSpan? timeout)
            where T : class
        {
            T downloadData = null;
            HttpResponseMessage? response = null;

            try
            {
                // The measurement covers only the request up to the response headers, not the body
                // read below.
                using (_stopwatchMeasurementsService.Measure(_logger, $"Downloading data as {typeof(T)}: {uri.SecureString()}"))
                {
                    response = await GetWithIgnoreCertificateValidationAsync(uri, operationName, cancellationToken, timeout);
                }

                if (response.IsSuccessStatusCode)
                {
                    downloadData = await contentReader(response.Content);

                    // For the string reader, the logged length is the character count, not the
                    // byte count.
                    _logger.Info($"Downloaded data as {typeof(T)}: {uri.SecureString()} Bytes: {downloadData.ToString()?.Length}");
                }
                else
                {
                    _logger.Info($"Failed. Status: `{response.StatusCode}`");
                }
            }
            catch (Exception exception)
            {
                LogException(uri, exception);

                return null;
            }
            finally
            {
                response?.Dispose();
            }

            // Stays null on an unsuccessful status, so callers get the same null as on an
            // exception.
            return downloadData;
        }

        private static void LogException(string uri, Exception ex)
        {
            _logger.Info($"Cannot download from {uri.SecureString()}. Error: {ex}");

            // Besides the general log line, this specific Objective-C runtime failure is also
            // reported as a developer error.
            if (ex.Message.Contains("The trampoline method ObjCRuntime.Trampolines"))
            {
                _logger.Info(ex, "TouchHttpClient ObjectiveC exception");
                _logger.DevError("TouchHttpClient ObjectiveC exception");
            }
        }

        private async Task<HttpResponseMessage> GetWithIgnoreCertificateValidationAsync(string uri, string operationName, IPublicCancellationToken cancellationToken, TimeSpan? timeout)
        {
            // Uri.EscapeUriString percent-encodes characters such as spaces (a b becomes a%20b).
            // ResponseHeadersRead makes the call return once headers arrive, leaving the body to
            // be read from the still-open response.
            return await HttpClient.GetAsync(Uri.EscapeUriString(uri), timeout, operationName, HttpCompletionOption.ResponseHeadersRead, cancellationToken.SystemThreadingToken);
        }
    }
}
