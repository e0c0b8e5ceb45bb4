/*
 * Formats an endpoint for logs and URLs, preferring the host name and falling back to the IP
 * address when the host has no characters.
 */
using Core.Tools.Extensions;

namespace Mobile.Connection.Extensions;

public static class ConnectionEndPointExtensions
{
    public static string FormatForLog(this Connection.ConnectionEndPoint endPoint)
    {
        return endPoint.Host.HasChars()
            ? $"[{endPoint.Host}:{endPoint.Port}]"
            : $"[{endPoint.IPAddressToConnect}:{endPoint.Port}]";
    }

    public static string GetHostOrIp(this Connection.ConnectionEndPoint endPoint)
    {
        return endPoint.Host.HasChars() ? endPoint.Host : endPoint.IPAddressToConnect;
    }

    public static string GetHttpsConnectionUrl(this Connection.ConnectionEndPoint endPoint)
    {
        var hostOrIp = GetHostOrIp(endPoint);
        if(hostOrIp.Contains(":"))
            hostOrIp = "[" + hostOrIp + "]";

        return $"https://{hostOrIp}:{endPoint.Port}/";
    }
}
