/*
 * Exposes an Encoding, a Boundary string and a separate BoundaryBytes array.
 */
using System.Text;

namespace Mobile.Infrastructure.Http
{
    public interface IHttpRequestParameters
    {
        Encoding Encoding { get; }
        string Boundary { get; }
        byte[] BoundaryBytes { get; }
    }
}
