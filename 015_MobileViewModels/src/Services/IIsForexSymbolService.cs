/*
 * Tells whether a symbol counts as a forex symbol.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Services;

public interface IIsForexSymbolService
{
    bool IsForexSymbol(ISymbol symbol);
}
