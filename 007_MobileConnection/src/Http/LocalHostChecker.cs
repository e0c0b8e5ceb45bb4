using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Core.Container;

namespace Mobile.Connection.Http;

/// <summary>
/// Resolves the URL's host and calls it local when any of its addresses is a loopback address or
/// an address of one of this device's network interfaces. A host that cannot be parsed or resolved
/// is unknown.
/// </summary>
[Export(typeof(ILocalHostChecker))]
public class LocalHostChecker : ILocalHostChecker
{
    public LocalHostCheckResult IsLocalHost(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.IdnHost))
        {
            return LocalHostCheckResult.HostNameIsUnknown;
        }

        IPAddress[] addresses;
        try
        {
            addresses = IPAddress.TryParse(uri.IdnHost.Trim('[', ']'), out var address) ? [address] : Dns.GetHostAddresses(uri.IdnHost);
        }
        catch (Exception e) when (e is SocketException or ArgumentException)
        {
            return LocalHostCheckResult.HostNameIsUnknown;
        }

        if (addresses.Length == 0)
        {
            return LocalHostCheckResult.HostNameIsUnknown;
        }

        return addresses.Any(IsLocalAddress) ? LocalHostCheckResult.HostNameIsLocal : LocalHostCheckResult.HostNameIsNotLocal;
    }

    private static bool IsLocalAddress(IPAddress address)
    {
        if (address.IsIPv4MappedToIPv6)
        {
            address = address.MapToIPv4();
        }

        if (IPAddress.IsLoopback(address) || address.Equals(IPAddress.Any) || address.Equals(IPAddress.IPv6Any))
        {
            return true;
        }

        return NetworkInterface.GetAllNetworkInterfaces()
            .SelectMany(networkInterface => networkInterface.GetIPProperties().UnicastAddresses)
            .Any(unicast => unicast.Address.Equals(address));
    }
}
