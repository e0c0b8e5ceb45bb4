/*
 * Builds a reference counter keyed by symbol, with the heavy factory's Create as its creator. On
 * each Create call, it wraps the counter's GetOrCreate result for that symbol in a new
 * RwValueSource.
 */
using Core.Container;
using Mobile.Domain.ReferenceCounter;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus;

[Export(typeof(ISymbolStatusOptimizedValueSourceFactory))]
public class SymbolStatusOptimizedValueSourceFactory : ISymbolStatusOptimizedValueSourceFactory
{
    private readonly IReferenceCounter<ISymbol, IValueSourcePerDependency<ISymbolStatus>> _referenceCounter;

    public SymbolStatusOptimizedValueSourceFactory(IReferenceCounterFactory referenceCounterFactory, ISymbolStatusHeavyValueSourceFactory heavyValueSourceFactory)
    {
        _referenceCounter = referenceCounterFactory
            .Create<ISymbol, IValueSourcePerDependency<ISymbolStatus>>(heavyValueSourceFactory.Create);
    }

    public IValueSourcePerDependency<ISymbolStatus> Create(ISymbol symbolModel)
    {
        return new RwValueSource<ISymbolStatus>(_referenceCounter.GetOrCreate(symbolModel));
    }
}
