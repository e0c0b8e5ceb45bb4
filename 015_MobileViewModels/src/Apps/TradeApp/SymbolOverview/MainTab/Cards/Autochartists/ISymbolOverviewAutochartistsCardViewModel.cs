/*
 * Overview card for a symbol's autochartist results. It offers a UI-thread list of time frames and
 * pages through autochartist view models with next and previous commands. It also has a details
 * command, a trade view model, and loading and visibility flags.
 */
using Mobile.Domain.Async;
using Mobile.Domain.TrendBars;
using Mobile.ViewModels.Apps.Blotter.Items.Trade;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Autochartists
{
	public interface ISymbolOverviewAutochartistsCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
	{
		/// <summary>
		/// Nullable, so the card may have no time frame.
		/// </summary>
		TimeFrame? TimeFrame { get; }
		IUIThreadCollection<IAutochartistTimeFrameViewModel> TimeFrames { get; }
		bool IsVisible { get; }
		bool IsLoadingAutochartistImage { get; }

		bool AreMultipleChartScreensPresented { get; }

		Apps.TradeApp.Autochartists.IAutochartistViewModel AutochartistViewModel { get; }
		Apps.TradeApp.Autochartists.IAutochartistViewModel LastFullyLoadedAutochartistViewModel { get; }
		string SelectedAutochartistAndCountString { get; }
		Core.Binding.Core.IMobileCommand NextAutochartistCommand { get; }
		Core.Binding.Core.IMobileCommand PreviousAutochartistCommand { get; }
		Core.Binding.Core.IMobileCommand ShowDetailsCommand { get; }
		IBlotterTradeViewModel TradeViewModel { get; }
		event Action TimeFrameChanged;

		/// <summary>
		/// Imperative way to change the time frame; TimeFrameChanged is available to observers.
		/// </summary>
		void SwitchTimeFrame(TimeFrame timeFrame);
	}
}
