/*
 * Describes one proxy endpoint: its identity, priority and environments are fixed at construction,
 * while the IP address, error count and host-resolution flag stay settable by other code.
 */
using System.Diagnostics;

namespace Mobile.Domain.Connection
{
    [DebuggerDisplay("{HostName}({IPAddress}) :: {ForceIp}")]
    public class ProxyInfo : IProxyInfo
    {
        /// <summary>
        /// Because proxyEnvironments is params, callers may list zero or more environments; listing
        /// none yields an empty array.
        /// </summary>
        public ProxyInfo(string ipAddress, string friendlyName, string hostName, int priority, bool forceIp, params ProxyEnvironment[] proxyEnvironments)
        {
            IPAddress = ipAddress;
            FriendlyName = friendlyName;
            HostName = hostName;
            ProxyEnvironments = proxyEnvironments;
            Priority = priority;
            ForceIp = forceIp;
        }

        public bool ForceIp { get; }

        public string FriendlyName { get; }

        public ProxyEnvironment[] ProxyEnvironments { get; }

        public string HostName { get; }

        public string IPAddress { get; set; }

        public int ErrorsCount { get; set; }

        public int Priority { get; }
        public bool HostResolved { get; set; } = false;
    }
}
