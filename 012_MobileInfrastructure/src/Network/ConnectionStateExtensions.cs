/*
 * Renders a ConnectionState as one log line, for example "HasInternetAccess: True,
 * ConnectionProfiles: [Cellular], ProtocolType: Unset", joining each profile's ToString inside
 * brackets.
 */
using System.Linq;

namespace Mobile.Infrastructure.Network
{
    public static class ConnectionStateExtensions
    {
        public static string FormatForLog(this ConnectionState eventArgs)
        {
            return $"{nameof(ConnectionState.HasInternetAccess)}: {eventArgs.HasInternetAccess}, " +
                   $"{nameof(ConnectionState.ConnectionProfiles)}: [{string.Join(", ", eventArgs.ConnectionProfiles)}], " +
                   $"{nameof(ConnectionState.ProtocolType)}: {eventArgs.ProtocolType}";
        }
    }
}
