/*
 * Wraps an HttpClient built on a given handler and adds a per-call timeout and request logging to
 * GET calls. Each GET links the caller's token with a timeout and starts a request logger. It then
 * awaits the response and reports it to that logger.
 */
using Mobile.Connection.Connection.Pipelines.Logger;
using Mobile.Infrastructure.Network;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Droid.miriNex.Services.Network;

public class DroidHttpClient : IHttpClient
{
    private readonly HttpClient _httpClient;
    private readonly INetworkActivityLogger _networkActivityLogger;

    public DroidHttpClient(HttpMessageHandler messageHandler, INetworkActivityLogger networkActivityLogger)
    {
        _networkActivityLogger = networkActivityLogger;
        _httpClient = new HttpClient(messageHandler);
    }

    public async Task<HttpResponseMessage> GetAsync(string url, TimeSpan? timeoutInSeconds, string operationName, CancellationToken cancellationToken)
    {
        // The linked source cancels when the caller's token is cancelled or the timeout elapses,
        // and it is disposed when the method returns.
        using var timeoutToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            
        if (timeoutInSeconds != null)
        {
            // Example: a 10-second value cancels the request after 10 seconds. HttpClient's own
            // Timeout still applies, and a null value leaves only that timeout and the caller's
            // token.
            timeoutToken.CancelAfter(timeoutInSeconds.Value);
        }
        var requestLogger = _networkActivityLogger.StartHttpRequestLogging(url, operationName);
        var response = await _httpClient.GetAsync(url, timeoutToken.Token);
        // The logger may be null, and it is not reached when GetAsync throws, so failed or
        // cancelled requests log no response line.
        requestLogger?.ResponseReceived(response);

        return response;
    }

    public async Task<HttpResponseMessage> GetAsync(string url,
                                                    TimeSpan? timeoutInSeconds, 
                                                    string operationName, 
                                                    HttpCompletionOption option,
                                                    CancellationToken cancellationToken)
    {
        using var timeoutToken = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            
        if (timeoutInSeconds != null)
        {
            timeoutToken.CancelAfter(timeoutInSeconds.Value);
        }
        var requestLogger = _networkActivityLogger.StartHttpRequestLogging(url, operationName);
        // option decides whether the call completes once the headers arrive or only after the full
        // content is buffered.
        var response = await _httpClient.GetAsync(url, option, timeoutToken.Token);
        requestLogger?.ResponseReceived(response);

        return response;
    }

    public void Dispose()
    {
        // This also disposes the handler given to the constructor, because the HttpClient was
        // created with the default setting to dispose its handler.
        _httpClient.Dispose();
    }
}
