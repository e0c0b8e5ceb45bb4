/*
 * A price deviation value, which may be null, paired with the symbol's state.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Symbols.Info;

public interface ISymbolPriceDeviation
{
	decimal? Value { get; }
	SymbolState SymbolState { get; }
}
