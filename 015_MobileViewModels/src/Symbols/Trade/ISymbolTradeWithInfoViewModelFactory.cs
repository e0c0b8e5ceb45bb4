/*
 * Factory for the combined header and trade panel. It takes the chart context, the symbol context,
 * the starting button states and a method name string.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart.FullScreenChart;

namespace Mobile.ViewModels.Symbols.Trade;

public interface ISymbolTradeWithInfoViewModelFactory
{
    ISymbolTradeWithInfoViewModel Create(IThreadSafeChartContext threadSafeChartContext, ISymbolContext symbolContext, FavoriteButtonStatus favoriteButtonStatus, StatusButtonStatus statusButtonStatus, string methodName);
}
