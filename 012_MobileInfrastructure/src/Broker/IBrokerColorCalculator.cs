/*
 * Declares a mapping from a string value to a BrokerLogoColor.
 */
using Mobile.Domain.Broker;

namespace Mobile.Infrastructure.Broker
{
    public interface IBrokerColorCalculator
    {
        BrokerLogoColor Calculate(string value);
    }
}
