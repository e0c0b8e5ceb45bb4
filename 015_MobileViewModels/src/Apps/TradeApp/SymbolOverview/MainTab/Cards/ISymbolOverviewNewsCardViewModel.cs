/*
 * Overview card for a symbol's main news item, with commands for more events and for details and a
 * visibility flag. It is disposable and raises change notifications.
 */
using Mobile.Domain.Async;
using Mobile.ViewModels.Apps.TradeApp.News;
using Mobile.ViewModels.Symbols.Info;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

public interface ISymbolOverviewNewsCardViewModel : ISymbolOverviewCardViewModel, IDisposable, INotifyPropertyChanged
{
	bool IsVisible { get; }
	INewsInfoViewModel MainNewsInfoViewModel { get; }
	Core.Binding.Core.IMobileCommand MoreEventsCommand { get; }
	Core.Binding.Core.IMobileCommand ShowDetailsCommand { get; }
}
