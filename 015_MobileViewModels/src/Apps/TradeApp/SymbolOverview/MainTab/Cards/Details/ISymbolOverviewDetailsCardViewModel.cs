/*
 * Overview card with symbol properties, a description and an inverted rate that has its own
 * visibility flag. It initializes asynchronously and is disposable.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details
{
	public interface ISymbolOverviewDetailsCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged, IAsyncInitialization
	{
		IEnumerable<ISymbolPropertyViewModel> PropertiesBlock { get; }
		IInvertedRateViewModel InvertedRate { get; }
		bool IsInvertedRateVisible { get; }
		string SymbolDescription { get; }
	}
}
