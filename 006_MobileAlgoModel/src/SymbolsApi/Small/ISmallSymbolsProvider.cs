/*
 * Disposable symbols provider that can also load a base symbol by name.
 */
using Mobile.Indicators.SymbolsAPI;
using System;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolsProvider : ISymbolsProvider, IDisposable
{
    ISmallSymbol LoadBaseSymbol(string symbolName);
}
