/*
 * Immutable endpoint of host name, IP address and port, built from proxy info so that callers can
 * connect either by name or by IP.
 */
using Mobile.Domain.Connection;

namespace Mobile.Connection.Connection;

public record ConnectionEndPoint(string Host, string IPAddressToConnect, int Port)
{
    public static ConnectionEndPoint FromProxy(IProxyInfo info, int port)
    {
        // With ForceIp set the host is left empty, so GetHostOrIp and FormatForLog fall back to
        // the IP address; null proxy fields become empty strings.
        return info.ForceIp
            ? new ConnectionEndPoint(string.Empty, info.IPAddress ?? string.Empty, port)
            : new ConnectionEndPoint(info.HostName ?? string.Empty, info.IPAddress ?? string.Empty, port);
    }
}
