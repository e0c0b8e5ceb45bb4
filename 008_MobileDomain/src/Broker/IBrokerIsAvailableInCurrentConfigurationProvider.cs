/*
 * Reports whether a broker, given by simplified name, is available.
 */
namespace Mobile.Domain.Broker
{
    public interface IBrokerIsAvailableInCurrentConfigurationProvider
    {
        bool IsAvailable(string immutableSimplifiedBrokerName);
    }
}
