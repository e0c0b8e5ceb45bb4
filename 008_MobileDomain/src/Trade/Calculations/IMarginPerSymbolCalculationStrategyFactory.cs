/*
 * Picks the per-symbol margin strategy that matches a TotalMarginCalculationType value.
 */
using Mobile.Domain.Account;

namespace Mobile.Domain.Trade.Calculations;

public interface IMarginPerSymbolCalculationStrategyFactory
{
	IMarginPerSymbolCalculationStrategy Create(
		TotalMarginCalculationType totalMarginCalculationType);
}
