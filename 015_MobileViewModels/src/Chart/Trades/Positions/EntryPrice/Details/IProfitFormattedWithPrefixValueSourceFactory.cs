/*
 * Creates a per-dependency string value source that holds a position's profit, formatted as money
 * with a prefix.
 */
using Core.Container;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public interface IProfitFormattedWithPrefixValueSourceFactory
{
    IValueSourcePerDependency<string> Create(IPosition position);
}
