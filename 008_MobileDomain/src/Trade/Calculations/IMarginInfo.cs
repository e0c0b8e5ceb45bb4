/*
 * Carries used margin tagged with a symbol name and a trade side.
 */
using Mobile.Domain.Traders;


namespace Mobile.Domain.Trade.Calculations;

public interface IMarginInfo : ITradeSideInfo, ISymbolNameInfo
{
	decimal UsedMargin { get; }
}
