/*
 * Declares creation of either a System.Net.Http HttpClient or a platform-specific IHttpClient.
 */
using System.Net.Http;

namespace Mobile.Infrastructure.Network
{
    public interface IHttpClientFactory
    {
        HttpClient Create();

        IHttpClient CreatePlatformSpecificClient();
    }
}
