/*
 * Exposes a symbol name; the margin and position calculation interfaces inherit it.
 */
namespace Mobile.Domain.Trade.Calculations;

public interface ISymbolNameInfo
{
	string SymbolName { get; }
}
