/*
 * Factory producing per-dependency value sources for one symbol: the distance formatted as text in
 * pips or in percents, and the current distance as a nullable decimal.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.Providers.ValueSources;

public interface IGslDistanceValueSourcesFactory
{
    IValueSourcePerDependency<string> CreateFormattedGslDistanceInPips(ISymbol symbolModel);
    IValueSourcePerDependency<string> CreateFormattedGslDistanceInPercents(ISymbol symbolModel);
    IValueSourcePerDependency<decimal?> CreateCurrentGslDistanceValueSource(ISymbol symbolModel);
}
