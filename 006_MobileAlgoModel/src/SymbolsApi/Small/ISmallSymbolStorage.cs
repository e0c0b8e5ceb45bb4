/*
 * Name-keyed registry of small symbols with single and batch registration.
 */
namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbolStorage
{
    ISmallSymbol GetByName(string symbolName);
    ISmallSymbol FindByName(string symbolName);
    ISmallSymbol Register(string symbolName);
    void RegisterList(string[] symbolNames);
}
