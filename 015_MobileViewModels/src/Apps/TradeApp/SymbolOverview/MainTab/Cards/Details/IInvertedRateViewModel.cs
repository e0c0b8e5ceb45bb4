/*
 * Bid and ask of an inverted rate as observable text sources, each paired with a trend direction
 * source, with change notifications and disposal.
 */
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Symbols.Trend;
using Mobile.ViewModels.ValueSources;
using System;
using System.ComponentModel;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details
{
	public interface IInvertedRateViewModel : INotifyPropertyChanged, IViewModel, IDisposable
	{
		IValueSourceViewModel<string> Bid { get; }

		IValueSourceViewModel<string> Ask { get; }

		IValueSourceViewModel<TrendDirection> BidTrendDirection { get; }

		IValueSourceViewModel<TrendDirection> AskTrendDirection { get; }
	}
}
