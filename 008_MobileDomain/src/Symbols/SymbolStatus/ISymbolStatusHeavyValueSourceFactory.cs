/*
 * Creates a per-symbol value source of ISymbolStatus.
 */
using Mobile.Domain.ValueSources;

namespace Mobile.Domain.Symbols.SymbolStatus
{
    public interface ISymbolStatusHeavyValueSourceFactory
    {
        IValueSourcePerDependency<ISymbolStatus> Create(ISymbol symbolModel);
    }
}
