/*
 * Creates a new HttpPostRequestService for each request-parameter and proxy-provider pair, so
 * callers choose the boundary, encoding and proxy per use.
 */
using Core.Container;
using Mobile.Connection.Connection;

namespace Mobile.Infrastructure.Http
{
    [Export(typeof(IHttpPostRequestServiceFactory))]
    public class HttpPostRequestServiceFactory : IHttpPostRequestServiceFactory
    {
        public IHttpPostRequestService Create(IHttpRequestParameters httpRequestParameters, IHttpProxyProvider proxyProvider)
        {
            return new HttpPostRequestService(httpRequestParameters, proxyProvider);
        }
    }
}
