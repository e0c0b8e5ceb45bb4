/*
 * Hands out symbol status value sources. Per-symbol sources come from the optimized factory, and a
 * constant source reports an absent status.
 */
using Core.Container;
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus.Factories;

[Export(typeof(ISymbolStatusValueSourceFactory))]
public class SymbolStatusValueSourceFactory : ISymbolStatusValueSourceFactory
{
    private readonly ISymbolStatusOptimizedValueSourceFactory _symbolStatusOptimizedValueSourceFactory;

    public SymbolStatusValueSourceFactory(ISymbolStatusOptimizedValueSourceFactory symbolStatusOptimizedValueSourceFactory)
    {
        _symbolStatusOptimizedValueSourceFactory = symbolStatusOptimizedValueSourceFactory;
    }

    public IValueSourcePerDependency<ISymbolStatus> CreateValueSource(ISymbol symbolModel)
    {
        return _symbolStatusOptimizedValueSourceFactory.Create(symbolModel);
    }

    public IValueSourcePerDependency<ISymbolStatus> CreateAbsentConstantValueSource()
    {
        // Each call builds a new constant source and a new empty status that holds
        // SymbolState.Absent.
        return new ConstantValueSource<ISymbolStatus>(new EmptySymbolStatus(SymbolState.Absent));
    }
}
