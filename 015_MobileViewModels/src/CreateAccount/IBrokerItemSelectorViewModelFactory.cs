/*
 * Creates a broker selector item from a name, a copy-enabled flag and a broker configuration.
 */
using Core.BrokerConfiguration;

namespace Mobile.ViewModels.CreateAccount;

public interface IBrokerItemSelectorViewModelFactory
{
    IBrokerItemSelectorViewModel Create(string name, bool isCopyEnabled, IBrokerConfiguration brokerConfiguration);
}
