/*
 * Sends logged HTTP GET requests through one HttpClient created from the factory, and every call
 * on this shared instance reuses that client.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Core.Container;
using JetBrains.Annotations;
using Mobile.Connection.Connection.Pipelines.Logger;

namespace Mobile.Infrastructure.Network
{
    [Export(InstanceKind.Shared, typeof(IHttpClientWrapper))]
    public class HttpClientWrapper : IHttpClientWrapper
    {
        private readonly INetworkActivityLogger _networkActivityLogger;
        private readonly HttpClient _httpClient;

        public HttpClientWrapper(
            [NotNull] IHttpClientFactory httpClientFactory,
            [NotNull] INetworkActivityLogger networkActivityLogger
        )
        {
            _networkActivityLogger = networkActivityLogger;
            _httpClient = httpClientFactory.Create();
        }
        
        /// <summary>
        /// HttpClient refuses Timeout changes once it has sent a request, so this must be called
        /// before the first SendAsync.
        /// </summary>
        public void SetTimeout(TimeSpan seconds)
        {
            _httpClient.Timeout = seconds;
        }
        
        public async Task<HttpResponseMessage> SendAsync(string url, string operationName)
        {
            var requestLogger = _networkActivityLogger.StartHttpRequestLogging(url, operationName);

            var httpResponseMessage = await _httpClient.GetAsync(url);

            // If GetAsync throws, no response is logged and the exception reaches the caller; the
            // returned message is not disposed here.
            requestLogger?.ResponseReceived(httpResponseMessage);

            return httpResponseMessage;
        }
    }
}
