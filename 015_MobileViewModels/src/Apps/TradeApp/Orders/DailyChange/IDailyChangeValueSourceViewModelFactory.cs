/*
 * Turns a daily change price deviation source into its view model, one per call.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

public interface IDailyChangeValueSourceViewModelFactory
{
	IDailyChangeValueSourceViewModel Create(IValueSourcePerDependency<PriceDeviation?> dailyChangeValueSource);
}
