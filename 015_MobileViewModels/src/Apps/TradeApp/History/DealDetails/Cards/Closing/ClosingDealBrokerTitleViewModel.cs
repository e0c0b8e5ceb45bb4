using Core.Container;
using Mobile.Domain.Repositories;
using Mobile.Domain.User;
using Mobile.ViewModels.Accounts.Selector;
using Mobile.ViewModels.Services.Deeplink;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The broker of the current trading account: its short title (else the account's broker title),
/// the platform's web address and the account's broker logo.
/// </summary>
[Export(InstanceKind.Transient, typeof(IClosingDealBrokerTitleViewModel))]
public sealed class ClosingDealBrokerTitleViewModel : IClosingDealBrokerTitleViewModel
{
    public ClosingDealBrokerTitleViewModel(ICurrentTraderAccountProvider currentTraderAccountProvider, IBrokerShortTitleRepository brokerShortTitleRepository,
                                           IBrokerLogoViewModelFactory brokerLogoViewModelFactory, IDeeplinkCreator deeplinkCreator)
    {
        var account = currentTraderAccountProvider.CurrentTraderAccount;
        BrokerName = brokerShortTitleRepository.GetTitle(account.BrokerName) ?? account.BrokerTitle;
        BrokerPlatformLink = deeplinkCreator.CreateAbsolute();
        BrokerLogoViewModel = new ClosingDealBrokerLogoViewModel(brokerLogoViewModelFactory.Create(account, true), BrokerName);
    }

    public string BrokerName { get; }

    public string BrokerPlatformLink { get; }

    public IClosingDealBrokerLogoViewModel BrokerLogoViewModel { get; }
}
