/*
 * Creates the set of symbol property providers for one symbol context.
 */
using Mobile.Domain.Context;
namespace Mobile.ViewModels.Symbols.Info.Providers.Factories
{
    public interface ISymbolInfoProvidersFactory
    {
        IEnumerable<ISymbolPropertiesProvider> Create(ISymbolContext symbolContext);
    }
}
