/*
 * Creates a small symbol from a symbol name.
 */
namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolFactory
{
    ISmallSymbol Create(string symbolName);
}
