/*
 * Formats level titles as a percentage with two decimals, for example 0.618 becoming " 61.80%"
 * with a leading space. A price in brackets is added when asked for and a symbol exists.
 */
using Core.Container;
using Mobile.ViewModels.Chart.Symbol;

namespace Mobile.ViewModels.Chart.Drawings.DrawingModels.Fibonacci;

[Export(typeof(IFormatFibonacciTitleService))]
public class FormatFibonacciTitleService : IFormatFibonacciTitleService
{
	public string Format(double percentage)
	{
		return $" {percentage * 100:0.00}%";
	}

	public string Format(double percentage, double price, IChartSymbolWrapper chartSymbolWrapper, bool showPrice)
	{
		string percentageText = Format(percentage);
		// Without a UI-thread symbol there is no digit information for formatting, so only the
		// percentage is returned.
		if (!showPrice || chartSymbolWrapper.UIThreadSymbol == null)
			return percentageText;

		string priceText = chartSymbolWrapper.UIThreadSymbol.DigitsInfo.FormatPrice((decimal) price);
		return percentageText + " (" + priceText + ")";
	}
}
