/*
 * Returns a SymbolInfo for a given symbol name.
 */
using System.ComponentModel;

namespace Mobile.Indicators.SymbolsAPI;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface ISymbolsProvider
{
    SymbolInfo GetSymbol(string symbolName);
}
