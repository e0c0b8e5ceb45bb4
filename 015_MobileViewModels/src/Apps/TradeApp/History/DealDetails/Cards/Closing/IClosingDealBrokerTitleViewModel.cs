namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// The broker line of a shared deal: its name, the link to its platform and its logo.
/// </summary>
public interface IClosingDealBrokerTitleViewModel
{
    string BrokerName { get; }

    string BrokerPlatformLink { get; }

    IClosingDealBrokerLogoViewModel BrokerLogoViewModel { get; }
}
