/*
 * Persisted settings of one server proxy: address, names, a ForceIp flag, a priority and its
 * environments. The environments default to an empty array, while the strings have no default.
 */
namespace Mobile.Domain.Persistence
{
    public class ServerProxyInfoMemento
    {
        public string ServerIpAddress { get; set; }
        public string FriendlyName { get; set; }
        public string HostName { get; set; }
        public bool ForceIp { get; set; }
        public int Priority { get; set; }
        public ProxyEnvironmentMemento[] ProxyEnvironments { get; set; } = Array.Empty<ProxyEnvironmentMemento>();
    }
}
