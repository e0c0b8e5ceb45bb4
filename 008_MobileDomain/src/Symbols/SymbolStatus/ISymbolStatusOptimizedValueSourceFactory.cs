/*
 * Creates a per-symbol value source of ISymbolStatus, with the same signature as the heavy
 * variant.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus
{
    public interface ISymbolStatusOptimizedValueSourceFactory
    {
        IValueSourcePerDependency<ISymbolStatus> Create(ISymbol symbolModel);
    }
}
