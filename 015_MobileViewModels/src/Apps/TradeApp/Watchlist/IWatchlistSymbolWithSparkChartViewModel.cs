/*
 * Full watchlist row that extends the base row with optional bid and ask quotes and their trend
 * directions, selection and enabled flags, daily deviation text, a positions count and a spark
 * chart. Navigation commands open the symbol overview, the phone full-screen chart, and the sell
 * or buy flow, and a plain command selects the symbol.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart;
using Mobile.ViewModels.Commands.Navigation;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistSymbolWithSparkChartViewModel : IWatchlistSymbolViewModelBase, IViewModel, INotifyPropertyChanged, IDisposable
{
    bool IsSelected { get; }
    Quote? Bid { get; }
    Quote? Ask { get; }
    TrendDirection AskDirection { get; }
    TrendDirection BidDirection { get; }
    bool IsSymbolEnabled { get; }

    INavigationCommand ShowSymbolOverviewCommand { get; }
    INavigationCommand ShowPhoneFullScreenChartCommand { get; }
    IMobileCommand SelectSymbolCommand { get; }

    string DailyDeviationText { get; }
    int PositionsCount { get; }
                
    ISparkChartViewModel ChartViewModel { get; }
        
    INavigationCommand SellCommand { get; }
    INavigationCommand BuyCommand { get; }
}
