using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

/// <summary>
/// Describes the daily change, high and low of the symbol of a symbol context, as text.
/// </summary>
public interface ISymbolDailyChangeHighLowDescriptionContextValueSource : IValueSourcePerDependency<string>
{
}
