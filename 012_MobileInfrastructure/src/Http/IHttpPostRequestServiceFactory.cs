/*
 * Declares creation of an IHttpPostRequestService from request parameters and an
 * IHttpProxyProvider.
 */
using Mobile.Connection.Connection;

namespace Mobile.Infrastructure.Http
{
    public interface IHttpPostRequestServiceFactory
    {
        IHttpPostRequestService Create(IHttpRequestParameters httpRequestParameters, IHttpProxyProvider proxyProvider);
    }
}
