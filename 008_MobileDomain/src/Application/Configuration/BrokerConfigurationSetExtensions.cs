/*
 * Compares two broker-configuration maps keyed by string id. Two nulls are equal, and a null
 * against a non-null differs. Maps of different size differ. Otherwise every key in the first map
 * must exist in the second with a value that Equals it, and because the counts match, this means
 * the key sets are identical.
 */
using Core.Tools.Application.Instrumentation.Log;
using Core.BrokerConfiguration;

namespace Mobile.Domain.Application.Configuration;

public static class BrokerConfigurationSetExtensions
{
    private static readonly ILogger _logger = LoggerFactory.GetClassLogger("BrokerConfigurationSetExtensions");

    public static bool AreEqual(
        this Dictionary<string, IBrokerConfiguration>? self,
        Dictionary<string, IBrokerConfiguration>? other)
    {
        if (self == null && other != null)
        {
            return false;
        }

        if (other == null && self != null)
        {
            return false;
        }

        if (self == null && other == null)
        {
            return true;
        }

        if (self == null || other == null)
        {
            throw new InvalidOperationException();
        }

        if (self.Count != other.Count)
        {
            return false;
        }

        // For example, {"a": x} against {"b": x} passes the count check but fails here because "a"
        // is missing from the second map.
        foreach (var id in self.Keys.ToArray())
        {
            var selfBroker = self[id];
            if (other.TryGetValue(id, out var otherBroker))
            {
                if (!otherBroker.Equals(selfBroker))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        return true;
    }
}
