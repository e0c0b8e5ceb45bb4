/*
 * Wraps a request with a settable CookieContainer, a read-only X509Certificate, a GZip switch and
 * a synchronous GetResponse that returns a WebResponse.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Mobile.Infrastructure.Http
{
    public interface IHttpWebRequest
    {
        CookieContainer CookieContainer { get; set; }
        X509Certificate Certificate { get; }
        void SetGZipCompressionMode();
        WebResponse GetResponse();
    }
}
