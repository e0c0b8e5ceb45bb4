/*
 * A SymbolInfo that also carries a settable Info and a subscription flag.
 */
using Mobile.Indicators.SymbolsAPI;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public interface ISmallSymbol : SymbolInfo
{
    SymbolInfo Info { get; set; }
    bool IsSubscribed { get; set; }
}
