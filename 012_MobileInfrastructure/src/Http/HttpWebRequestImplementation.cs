/*
 * Thin wrapper that forwards cookies, response retrieval and decompression settings to a
 * HttpWebRequest, and exposes the certificate recorded on its service point for diagnostics.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Mobile.Infrastructure.Http
{
    public class HttpWebRequestImplementation : IHttpWebRequest
    {
        private readonly HttpWebRequest _httpWebRequest;

        public HttpWebRequestImplementation(HttpWebRequest httpWebRequest)
        {
            _httpWebRequest = httpWebRequest;
        }

        public CookieContainer CookieContainer
        {
            get => _httpWebRequest.CookieContainer;
            set => _httpWebRequest.CookieContainer = value;
        }
        
        /// <summary>
        /// Comes from the service point rather than the response, so it can be null when no secure
        /// connection was made; callers check for null.
        /// </summary>
        public X509Certificate Certificate => _httpWebRequest.ServicePoint.Certificate;

        public void SetGZipCompressionMode()
        {
            _httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip;
        }

        public WebResponse GetResponse()
        {
            return _httpWebRequest.GetResponse();
        }
    }
}
