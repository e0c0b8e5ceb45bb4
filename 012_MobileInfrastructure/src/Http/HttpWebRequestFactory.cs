/*
 * Creates GET requests with the default credentials and wraps them in the request interface;
 * GetRequest is virtual so subclasses can adjust the request.
 */
using System.Net;

namespace Mobile.Infrastructure.Http
{
    public class HttpWebRequestFactory : IHttpWebRequestFactory
    {
        public virtual IHttpWebRequest GetRequest(string url)
        {
            // The cast assumes an http or https URL; other schemes yield a different request type.
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "GET";
            httpWebRequest.Credentials = CredentialCache.DefaultCredentials;

            return new HttpWebRequestImplementation(httpWebRequest);
        }

        public WebResponse GetResponse(WebRequest webRequest)
        {
            return webRequest.GetResponse();
        }
    }
}
