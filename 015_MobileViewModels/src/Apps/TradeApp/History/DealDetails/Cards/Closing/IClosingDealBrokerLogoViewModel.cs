using Core.Tools.System;
using Mobile.ViewModels.Accounts.Selector;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing;

/// <summary>
/// Broker logo of a shared deal. Without a bitmap logo the first letter of the broker title is
/// shown on a background of the broker's colour.
/// </summary>
public interface IClosingDealBrokerLogoViewModel : IBrokerLogoViewModel
{
    string FirstLetterOfBrokerTitle { get; }

    Argb Argb { get; }
}
