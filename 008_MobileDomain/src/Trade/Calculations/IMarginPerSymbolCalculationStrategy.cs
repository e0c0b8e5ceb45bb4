/*
 * Reduces one symbol's sell-side and buy-side margins to a single margin figure.
 */
namespace Mobile.Domain.Trade.Calculations;

public interface IMarginPerSymbolCalculationStrategy
{
	decimal Calculate(
		decimal sellMargin,
		decimal buyMargin);
}
