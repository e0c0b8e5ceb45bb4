using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

/// <summary>
/// The main figures of one strategy provider, shown in its list item and on its details card.
/// </summary>
public interface IStrategyProviderMainDetailsViewModel : INotifyPropertyChanged, IDisposable
{
    string Name { get; }

    string ProviderName { get; }

    string AllTimeRoi { get; }

    string Balance { get; }

    string InvestorFunds { get; }

    string Fees { get; }

    string MinInvestment { get; }

    string AccountKind { get; }
}
