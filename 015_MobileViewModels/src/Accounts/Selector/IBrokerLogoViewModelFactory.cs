/*
 * Creates broker logo view models from an account or from a broker name and title.
 */
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Accounts.Selector;

public interface IBrokerLogoViewModelFactory
{
    IBrokerLogoViewModel Create(ICIdTraderAccount account, bool isVisible);
    IBrokerLogoViewModel Create(string brokerName, string brokerTitle);
}
