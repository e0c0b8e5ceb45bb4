/*
 * Uploads form parameters through a blocking POST. A proxy is used when the provider supplies one,
 * and each call has its own sixty-second timeout. The boundary named in the Content-Type header
 * and the boundary written into the body both come from the same request parameters, so they
 * always agree.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using Mobile.Connection.Connection;
using Mobile.Infrastructure.Api.UploadingParameters;

namespace Mobile.Infrastructure.Http
{
    /// <summary>
    /// Posts the parameters as one multipart/form-data body: each part is preceded by the boundary
    /// line, and the closing boundary ends the body. Blocks until the server answers, and returns
    /// the answer's text; a status other than success throws HttpRequestException.
    /// </summary>
    public class HttpPostRequestService : IHttpPostRequestService
    {
        /// <summary>
        /// A slower answer makes the post fail with an exception that reaches the caller.
        /// </summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private readonly IHttpRequestParameters _httpRequestParameters;
        private readonly IHttpProxyProvider _proxyProvider;

        public HttpPostRequestService(IHttpRequestParameters httpRequestParameters, IHttpProxyProvider proxyProvider)
        {
            _httpRequestParameters = httpRequestParameters;
            _proxyProvider = proxyProvider;
        }

        public string Upload(IUploadParameters uploadParameters)
        {
            var body = CreateBody(uploadParameters);

            // A fresh handler and client per upload, both disposed when Upload returns, so no
            // connection is reused between uploads.
            using var handler = new HttpClientHandler();
            // A null provider, a null result or a missing WebProxy leaves the handler's default
            // proxy setting in place.
            if (_proxyProvider?.Create()?.WebProxy is IWebProxy proxy)
            {
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }

            using var client = new HttpClient(handler) { Timeout = Timeout };
            using var content = new ByteArrayContent(body);
            // TryAddWithoutValidation adds the header value exactly as given, boundary parameter
            // included.
            content.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + _httpRequestParameters.Boundary);

            // GetAwaiter().GetResult() blocks the calling thread and rethrows the original
            // exception rather than an AggregateException.
            using var response = client.PostAsync(uploadParameters.Url, content).GetAwaiter().GetResult();
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // The text is read before the status check, so with a failing status it is thrown away
            // along with the exception.
            response.EnsureSuccessStatusCode();

            return text;
        }

        private byte[] CreateBody(IUploadParameters uploadParameters)
        {
            using var stream = new MemoryStream();
            // Written before every parameter; with no parameters, only the trailer is written.
            var boundaryBytes = _httpRequestParameters.BoundaryBytes;
            foreach (var parameter in uploadParameters.Parameters)
            {
                stream.Write(boundaryBytes, 0, boundaryBytes.Length);
                parameter.Write(stream);
            }

            // Example: with boundary B the trailer is CRLF, --B--, CRLF, which closes the
            // multipart body.
            var trailer = _httpRequestParameters.Encoding.GetBytes("\r\n--" + _httpRequestParameters.Boundary + "--\r\n");
            stream.Write(trailer, 0, trailer.Length);

            return stream.ToArray();
        }
    }
}
