/*
 * Overview card with buy and sell percentages as integers and a placement value that can also hide
 * the card.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewSentimentsCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
{
	int BuyPercentage { get; }
	int SellPercentage { get; }
	SymbolSentimentVisibility Visibility { get; }
}
