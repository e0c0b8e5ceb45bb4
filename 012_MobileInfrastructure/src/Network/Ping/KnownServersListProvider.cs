using System.Collections.Generic;
using Core.Container;

namespace Mobile.Infrastructure.Network.Ping
{
    [Export(InstanceKind.Shared, typeof(IKnownServersListProvider))]
    public class KnownServersListProvider : IKnownServersListProvider
    {
        /// <summary>
        /// The static set of five addresses, unless the setting MOBILE_KNOWN_SERVERS (environment, comma
        /// separated) names others. The list never changes at runtime.
        /// </summary>
        public IReadOnlyCollection<string> GetList()
        {
            return System.Environment.GetEnvironmentVariable("MOBILE_KNOWN_SERVERS")?.Split(',') ?? _ipAddresses;
        }

        private static readonly string[] _ipAddresses = new[]
        {
            "8.8.8.8",
            "1.1.1.1",
            "9.9.9.9",
            "8.26.56.26",
            "208.67.222.222"
        };
    }
}
