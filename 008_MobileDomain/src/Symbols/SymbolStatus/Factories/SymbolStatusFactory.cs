/*
 * Creates a SymbolStatus from the given parameters, building a new snapshot on each call.
 */
using Core.Container;

namespace Mobile.Domain.Symbols.SymbolStatus.Factories;

[Export(typeof(ISymbolStatusFactory))]
public class SymbolStatusFactory : ISymbolStatusFactory
{
    public ISymbolStatus Create(ISymbolStatusParams symbolStatusParams)
    {
        return new SymbolStatus(symbolStatusParams);
    }
}
