/*
 * Declares building a URL string from a scheme, a host and an integer port.
 */
using Mobile.Domain.Connection;

namespace Mobile.Infrastructure.Connection
{
    public interface IConnectionsRequestGenerator
    {
        string GenerateUrl(string scheme, string host, int port);
    }
}
