/*
 * Creates a new RenkoBarAggregator on every call. As a result, each history response is aggregated
 * from its own seed, with no brick state carried over between requests.
 */
using Core.Container;
using Mobile.Domain.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Symbols;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

[Export(InstanceKind.PerDependency, typeof(IRenkoBarAggregatorFactory))]
public class RenkoBarAggregatorFactory : IRenkoBarAggregatorFactory
{
    public IRenkoBarAggregator Create(ISymbol symbolModel, RenkoFramePeriod renkoFramePeriod, ChartQuote? initialQuote)
    {
        return new RenkoBarAggregator(symbolModel, renkoFramePeriod, initialQuote);
    }
}
