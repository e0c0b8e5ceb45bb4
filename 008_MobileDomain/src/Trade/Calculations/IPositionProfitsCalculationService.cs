/*
 * Computes position profits from an optional spot price and a fee rate, and derives a fee rate
 * from the quote and deposit assets.
 */
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Trade.Calculations;

public interface IPositionProfitsCalculationService
{
    IPositionProfits CalculateProfits(IPositionForCalculation position, int profitAssetDigits, decimal? positionSpotPrice, decimal pnlConversionFeeRate);
    decimal CalculateConversionFeeRate(IAsset quoteAsset, IAsset depositAsset, decimal pnlConversionFeeRate);
}
