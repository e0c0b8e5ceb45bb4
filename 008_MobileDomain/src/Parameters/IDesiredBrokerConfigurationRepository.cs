/*
 * Exposes a desired broker configuration that callers set by broker name and can Reset.
 */
using Core.BrokerConfiguration;

namespace Mobile.Domain.Parameters
{
    public interface IDesiredBrokerConfigurationRepository
    {
        IBrokerConfiguration DesiredBrokerConfiguration { get; }

        void SetDesiredBrokerConfiguration(string brokerName);

        void Reset();
    }
}
