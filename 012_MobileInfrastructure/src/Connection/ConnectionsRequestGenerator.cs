/*
 * Builds the absolute URL of the "connections" endpoint from a scheme, a host and a port.
 */
using System;
using Core.Container;

namespace Mobile.Infrastructure.Connection {
    [Export(typeof(IConnectionsRequestGenerator))]
    public class ConnectionsRequestGenerator : IConnectionsRequestGenerator {
        private const string RelativeUrl = "connections";

        public string GenerateUrl(string scheme, string host, int port) {
            if (host.Contains(":")) {
                host = "[" + host + "]";
            }
            return $"{scheme}://{host}:{port}/{RelativeUrl}";
        }
    }
}
