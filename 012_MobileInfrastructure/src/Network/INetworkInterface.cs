/*
 * Defines two enums only, NetworkAccess and ProtocolType, each with explicit values. Zero is
 * Unknown or Unset, which is what default(T) yields for a field that was never assigned.
 */
using System.Net;

namespace Mobile.Infrastructure.Network
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4,
    }

    public enum ProtocolType
    {
        Unset = 0,
        IPv4 = 1,
        IPv6 = 2,
    }
}
