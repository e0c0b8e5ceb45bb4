/*
 * Describes a symbol by its name, pip size and digit count.
 */
namespace Mobile.Indicators.SymbolsAPI;

public interface SymbolInfo
{
    string Name { get; }
    double PipSize { get; }
    int Digits { get; }
}
