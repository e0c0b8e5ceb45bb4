/*
 * Profit parts of a deal: gross profit, commissions, swap and conversion fee, kept separate.
 */
namespace Mobile.Domain.Trade.Calculations;

public interface IDealProfit
{
	decimal GrossProfit { get; }
	Commissions Commissions { get; }
	decimal Swap { get; }
	decimal PnlConversionFee { get; }
}
