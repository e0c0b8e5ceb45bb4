/*
 * Common contract for a watchlist symbol row: name, state and sort order, spread, optional high
 * and low quotes, the underlying wrapper, and a command that describes the symbol state. Price
 * deviation is exposed twice for the same two units, pips and percentage: once as nullable
 * decimals and once as deviation objects.
 */
using System;
using System.ComponentModel;
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist;

public interface IWatchlistSymbolViewModelBase : IViewModel, INotifyPropertyChanged, IDisposable
{
    string SymbolName { get; }
    SymbolState SymbolState { get; }
    int SortOrder { get; }
    decimal Spread { get; }
    Quote? High { get; }
    Quote? Low { get; }

    IWatchlistSymbolWrapper SymbolWrapper { get; }

    IMobileCommand DescribeSymbolStateCommand { get; }

    decimal? PriceDeviationInPips { get; }
    decimal? PriceDeviationInPercentage { get; }
    ISymbolPriceDeviation SymbolPriceDeviationInPips { get; }
    ISymbolPriceDeviation SymbolPriceDeviationInPercentage { get; }
}
