/*
 * Creates a per-dependency string value source that holds the formatted size of one position.
 */
using Core.Container;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IFormattedPositionSizeValueSourceFactory
{
    IValueSourcePerDependency<string> Create(IPosition position);
}
