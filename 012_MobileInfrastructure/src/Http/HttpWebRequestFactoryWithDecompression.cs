/*
 * Exported request factory that builds the base GET request and then switches on automatic gzip
 * decompression of responses.
 */
using Core.Container;

namespace Mobile.Infrastructure.Http
{
    [Export(typeof(IHttpWebRequestFactory))]
    public class HttpWebRequestFactoryWithDecompression : HttpWebRequestFactory
    {
        public override IHttpWebRequest GetRequest(string url)
        {
            IHttpWebRequest httpWebRequest = base.GetRequest(url);
            httpWebRequest.SetGZipCompressionMode();
            return httpWebRequest;
        }
    }
}
