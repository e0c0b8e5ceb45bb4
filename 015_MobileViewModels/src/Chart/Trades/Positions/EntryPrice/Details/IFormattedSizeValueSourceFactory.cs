using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;
using Mobile.Domain.Sizes;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IFormattedSizeValueSourceFactory
{
    IValueSourcePerDependency<string> Create(ISymbol symbol, Size size);
}
