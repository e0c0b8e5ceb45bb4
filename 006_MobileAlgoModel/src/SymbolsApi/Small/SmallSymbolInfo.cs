/*
 * Holds a symbol's name, pip size and digits as an immutable record compared by value.
 */
using Mobile.Indicators.SymbolsAPI;

namespace Mobile.AlgoModel.SymbolsApi.Small;

public record SmallSymbolInfo(string Name, double PipSize, int Digits):SymbolInfo;
