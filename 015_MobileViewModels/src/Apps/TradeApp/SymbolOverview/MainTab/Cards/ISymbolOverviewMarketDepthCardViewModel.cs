/*
 * Overview card for market depth, with an item collection, trading availability, a command that
 * opens the full market depth page and a flag for whether the symbol supports it. It initializes
 * asynchronously.
 */
using Core.Binding.Core;
using Mobile.Domain.Async;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewMarketDepthCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged, IAsyncInitialization
{
	IMobileCommand NavigateToMarketDepthPageCommand { get; }
	IMarketDepthItemsCollectionViewModel CollectionViewModel { get; }
	IMarketDepthTradingAvailabilityViewModel MarketDepthTradingAvailabilityViewModel { get; }
	bool IsEnabledForSymbol { get; }
}
