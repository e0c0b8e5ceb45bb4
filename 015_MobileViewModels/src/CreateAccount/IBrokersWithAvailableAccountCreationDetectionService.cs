/*
 * Tells whether account creation is available for a given broker configuration.
 */
using Core.BrokerConfiguration;

namespace Mobile.ViewModels.CreateAccount
{    
    public interface IBrokersWithAvailableAccountCreationDetectionService
    {
        bool CanCreateAccount(IBrokerConfiguration brokerConfiguration);
    }
}
