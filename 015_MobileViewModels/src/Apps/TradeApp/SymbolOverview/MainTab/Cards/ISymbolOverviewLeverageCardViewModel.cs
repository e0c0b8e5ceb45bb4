using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// The leverage card of the symbol overview.
/// </summary>
public interface ISymbolOverviewLeverageCardViewModel : INotifyPropertyChanged, IDisposable
{
}
