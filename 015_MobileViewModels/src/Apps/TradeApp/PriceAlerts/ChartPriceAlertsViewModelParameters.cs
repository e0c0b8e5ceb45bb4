/*
 * Holds one symbol name, set only by a constructor or an object initializer.
 */
namespace Mobile.ViewModels.Apps.TradeApp.PriceAlerts;

public record ChartPriceAlertsViewModelParameters
{
	public ChartPriceAlertsViewModelParameters()
	{
		// Empty rather than null, so the parameterless form still leaves a string set.
		SymbolName = string.Empty;
	}

	public ChartPriceAlertsViewModelParameters(string symbolName)
	{
		SymbolName = symbolName;
	}

	public string SymbolName { get; init; }
}
