/*
 * Creates logo view models from the broker's small logo, found by broker name and title. The
 * account overload takes visibility from the caller, and the name overload always makes the logo
 * visible.
 */
using Core.Container;
using Mobile.Domain.Broker;
using Mobile.Domain.CId.Account;

namespace Mobile.ViewModels.Accounts.Selector;

/// <summary>
/// Builds logo view models from the small broker logos of the logo repository.
/// </summary>
[Export(typeof(IBrokerLogoViewModelFactory))]
public sealed class BrokerLogoViewModelFactory : IBrokerLogoViewModelFactory
{
    private readonly IBrokerLogoRepository _brokerLogoRepository;

    public BrokerLogoViewModelFactory(IBrokerLogoRepository brokerLogoRepository)
    {
        _brokerLogoRepository = brokerLogoRepository;
    }

    public IBrokerLogoViewModel Create(ICIdTraderAccount account, bool isVisible)
    {
        // Only the account's broker name and title are read; the rest of the account is not passed
        // on.
        return new BrokerLogoViewModel(_brokerLogoRepository.GetSmallLogo(account.BrokerName, account.BrokerTitle), isVisible);
    }

    public IBrokerLogoViewModel Create(string brokerName, string brokerTitle)
    {
        // Always visible, since no visibility argument exists for this overload.
        return new BrokerLogoViewModel(_brokerLogoRepository.GetSmallLogo(brokerName, brokerTitle), true);
    }
}
