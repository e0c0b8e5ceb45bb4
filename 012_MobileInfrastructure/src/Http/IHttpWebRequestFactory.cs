/*
 * Declares creating an IHttpWebRequest from a URL and getting a WebResponse for a WebRequest.
 */
using System.Net;

namespace Mobile.Infrastructure.Http
{
    public interface IHttpWebRequestFactory
    {
        IHttpWebRequest GetRequest(string url);
        WebResponse GetResponse(WebRequest webRequest);
    }
}
