/*
 * Creates HTTP clients, each backed by a fresh AndroidClientHandler that decompresses GZip and
 * Deflate responses. Create returns a plain HttpClient. CreatePlatformSpecificClient wraps the
 * handler in DroidHttpClient, so requests made through it are logged through the network activity
 * logger.
 */
using Mobile.Connection.Connection.Pipelines.Logger;
using Mobile.Infrastructure.AttributeBasedRegistration;
using Mobile.Infrastructure.Network;
using System.Net;
using System.Net.Http;
using Xamarin.Android.Net;

namespace Mobile.Droid.miriNex.Services.Network;

[PerApp]
public class DroidHttpClientFactory : IHttpClientFactory
{
    private readonly INetworkActivityLogger _networkActivityLogger;

    public DroidHttpClientFactory(INetworkActivityLogger networkActivityLogger)
    {
        _networkActivityLogger = networkActivityLogger;
    }

    public HttpClient Create()
    {
        // Each call builds its own handler, so clients from this factory do not share one.
        var handler = new AndroidClientHandler
                      {
                          AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                      };

        return new HttpClient(handler);
    }

    public IHttpClient CreatePlatformSpecificClient()
    {
        var handler = new AndroidClientHandler
                      {
                          AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
                      };

        return new DroidHttpClient(handler, _networkActivityLogger);
    }
}
