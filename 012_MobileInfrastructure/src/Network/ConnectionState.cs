/*
 * Immutable snapshot of connectivity: internet access, the active connection profiles and the
 * protocol type.
 */
using System.Collections.Generic;

namespace Mobile.Infrastructure.Network
{
    public sealed record ConnectionState(
        bool HasInternetAccess,
        IEnumerable<ConnectionProfile> ConnectionProfiles,
        ProtocolType ProtocolType
    );
}
