/*
 * Declares setting a TimeSpan timeout and sending to a URL with an operation name, without
 * cancellation.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Mobile.Infrastructure.Network
{
    public interface IHttpClientWrapper
    {
        void SetTimeout(TimeSpan seconds);
        Task<HttpResponseMessage> SendAsync(string url, string operationName);
    }
}
