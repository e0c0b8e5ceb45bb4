/*
 * Per-symbol margin is the plain sum of sell and buy margin, e.g. 40 + 60 = 100.
 */
namespace Mobile.Domain.Trade.Calculations;

public class SumMarginCalculationStrategy : IMarginPerSymbolCalculationStrategy
{
	public decimal Calculate(decimal sellMargin, decimal buyMargin)
	{
		return sellMargin + buyMargin;
	}
}
