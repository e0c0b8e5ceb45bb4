/*
 * Holds an optional price deviation and a symbol state, both fixed at construction with no
 * setters.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Info;

public class SymbolPriceDeviation : ISymbolPriceDeviation
{
	public SymbolPriceDeviation(decimal? value, SymbolState symbolState)
	{
		Value = value;
		SymbolState = symbolState;
	}

	public decimal? Value { get; }
	public SymbolState SymbolState { get; }
}
