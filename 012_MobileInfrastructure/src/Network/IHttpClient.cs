/*
 * Declares a disposable HTTP client with two GetAsync overloads that take a URL, a nullable
 * TimeSpan timeout, an operation name and a standard CancellationToken. The second also takes an
 * HttpCompletionOption; in System.Net.Http, ResponseHeadersRead lets the task complete once
 * headers arrive instead of after the whole body is buffered.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Network
{
    public interface IHttpClient : IDisposable
    {
        Task<HttpResponseMessage> GetAsync(
            string url,
            TimeSpan? timeoutInSeconds,
            string operationName,
            CancellationToken cancellationToken);

        Task<HttpResponseMessage> GetAsync(
            string url,
            TimeSpan? timeoutInSeconds,
            string operationName,
            HttpCompletionOption option,
            CancellationToken cancellationToken);
    }
}
