/*
 * Formats a level title from its percentage, optionally adding the price formatted for the chart
 * symbol.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

public interface IFormatFibonacciTitleService
{
	string Format(double percentage);
	string Format(double percentage, double price, IChartSymbolWrapper chartSymbolWrapper, bool showPrice);
}
