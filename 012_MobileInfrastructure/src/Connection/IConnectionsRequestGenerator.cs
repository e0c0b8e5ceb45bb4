using Mobile.Domain.Connection;
using Mobile.Domain.KnownAccount;
using Mobile.Domain.Sessions;
using Core.Protobuf.CId.Authentication;

namespace Mobile.Infrastructure.Connection
{
    public interface IConnectionsRequestGenerator
    {
        /// <summary>
        /// Builds a URL from its three parts, with the port passed as a plain int.
        /// </summary>
        string GenerateUrl(string scheme, string host, int port);
    }
}
