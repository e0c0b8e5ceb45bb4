/*
 * Creates a per-dependency string value source that formats a given size for a symbol. It takes
 * the symbol and the size directly rather than a trade.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Localization;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Services.AssetClass;
using Mobile.ViewModels.ValueSources;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IFormattedSizeValueSourceFactory
{
    IValueSourcePerDependency<string> Create(ISymbol symbol, Size size);
}
