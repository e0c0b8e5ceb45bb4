/*
 * Copies proxy configurations and turns proxy infos into persistence mementos and back. Copying
 * builds a new ProxyInfo for every entry, while the memento path maps each environment to or from
 * its own memento type.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Connection;
using Mobile.Domain.Persistence;

namespace Mobile.Domain.Extensions
{
    public static class ProxyConfigurationExtensions
    {
        private static IProxyInfo CreateCopy(this IProxyInfo proxyInfo)
        {
            // ErrorsCount is not a constructor argument, so it is set through the initializer to
            // carry it into the copy.
            return new ProxyInfo(proxyInfo.IPAddress, proxyInfo.FriendlyName, proxyInfo.HostName,
                proxyInfo.Priority, proxyInfo.ForceIp, proxyInfo.ProxyEnvironments)
            {
                ErrorsCount = proxyInfo.ErrorsCount
            };
        }

        public static IProxyConfiguration CreateCopy(this  IProxyConfiguration proxyConfiguration)
        {
            // Each entry goes through the private overload above, so the copied configuration
            // holds new ProxyInfo objects.
            var copiedProxyInfos = proxyConfiguration.ProxyInfos.Select(p => CreateCopy(p)).ToArray();

            // Generation time and client IP are carried over unchanged alongside the copied list.
            IProxyConfiguration copy = new ProxyConfiguration(proxyConfiguration.GenerationTime,
                proxyConfiguration.ClientIp,
                copiedProxyInfos);

            return copy;
        }

        private static ProxyEnvironment CreateEnvironmentFromMemento(ProxyEnvironmentMemento memento)
        {
            // A missing environment type becomes an empty string, and the name is passed through
            // NotNull.
            return new ProxyEnvironment(memento.EnvironmentType ?? String.Empty, memento.EnvironmentName.NotNull());
        }

        /// <summary>
        /// ErrorsCount is not written into the memento, so it is not part of what gets stored.
        /// </summary>
        public static ServerProxyInfoMemento CreateProxyInfoMemento(this IProxyInfo proxyInfo)
        {
            return new ServerProxyInfoMemento
            {
                FriendlyName = proxyInfo.FriendlyName,
                HostName = proxyInfo.HostName,
                Priority = proxyInfo.Priority,
                ServerIpAddress = proxyInfo.IPAddress,
                ProxyEnvironments = proxyInfo.ProxyEnvironments
                    .Select(CreateEnvironmentMemento).ToArray(),
                ForceIp = proxyInfo.ForceIp
            };
        }

        private static ProxyEnvironmentMemento CreateEnvironmentMemento(ProxyEnvironment proxyEnvironment)
        {
            return new ProxyEnvironmentMemento
            {
                EnvironmentName = proxyEnvironment.EnvironmentName,
                EnvironmentType = proxyEnvironment.EnvironmentType
            };
        }

        public static IProxyInfo CreateServerProxyInfoFromMemento(this ServerProxyInfoMemento memento)
        {
            // The restored info is built without setting ErrorsCount; each environment is rebuilt
            // through CreateEnvironmentFromMemento.
            return new ProxyInfo(memento.ServerIpAddress,
                memento.FriendlyName,
                memento.HostName,
                memento.Priority,
                memento.ForceIp,
                memento.ProxyEnvironments
                    .Select(CreateEnvironmentFromMemento).ToArray());
        }
    }
}
