/*
 * Exposes the static ProfitCalculationService through the exported IProfitCalculationService so it
 * can be injected. Every member except CalculateEntryPriceFromGrossProfit forwards its arguments
 * unchanged; that one reverses a gross profit into an entry price.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

using Core.Container;
using Mobile.Domain.Sizes;


/// <inheritdoc />
[Export(typeof(IProfitCalculationService))]
public class ProfitCalculationServiceImplementation : IProfitCalculationService
{
	/// <inheritdoc />
	public decimal CalculateNetProfit(decimal grossProfit, decimal swap, Commissions commissions,
		decimal pnlConversionFee)
	{
		return ProfitCalculationService.CalculateNetProfit(grossProfit, swap, commissions, pnlConversionFee);
	}

	/// <inheritdoc />
	public decimal? CalculateEntryPriceFromGrossProfit(decimal grossProfit, decimal quoteToDepositConversionRate, decimal closedVolume, decimal? closePrice,
		TradeSide tradeSide)
	{
		// A zero volume or rate would divide by zero, so null signals that no entry price can be
		// derived.
		if (closedVolume == 0 || quoteToDepositConversionRate == 0)
		{
			return null;
		}
		// Reverses gross = difference × rate × volume; for example, gross 20 with rate 1 and
		// volume 10 gives a difference of 2.
		var priceDifference = grossProfit / quoteToDepositConversionRate / closedVolume;
		// A Sell profits when entry is above close, so the difference is added; Buy and other
		// sides subtract it. With close 100 and difference 2, Sell gives 102 and Buy 98. A null
		// closePrice yields null.
		var entryPrice = tradeSide == TradeSide.Sell
			? closePrice + priceDifference
			: closePrice - priceDifference;
			
		return entryPrice;
	}

	/// <inheritdoc />
	public decimal CalculateGrossProfitInDepositAsset(TradeSide tradeSide, decimal price, decimal basePrice, Size size,
		decimal quoteToDepositConversionRate, int profitAssetDigits, int pipPosition)
	{
		// price is passed as the estimated close and basePrice as the entry price, both converted
		// to nullable decimals.
		return ProfitCalculationService.CalculateGrossProfitInDepositAsset(
			tradeSide, price, basePrice, size, quoteToDepositConversionRate, profitAssetDigits, pipPosition);
	}

	/// <inheritdoc />
	public decimal? CalculateGrossProfitInQuoteAsset(ISymbol symbol, decimal volume, decimal pips)
	{
		return ProfitCalculationService.CalculateGrossProfitInQuoteAsset(symbol, volume, pips);
	}

	/// <inheritdoc />
	public decimal CalculatePnlConversionFee(IAsset quoteAsset, IAsset depositAsset, decimal? grossProfit, decimal pnlConversionFeeRate)
	{
		return ProfitCalculationService.CalculatePnlConversionFee(quoteAsset, depositAsset, grossProfit, pnlConversionFeeRate);
	}

	/// <inheritdoc />
	public decimal ReverseGrossProfitToVolumeOrPriceDifference(decimal priceDifferenceOrVolume, decimal grossProfit, decimal toDepositConversionRate, int digits, bool needToRound = true)
	{
		return ProfitCalculationService.ReverseGrossProfitToVolumeOrPriceDifference(priceDifferenceOrVolume, grossProfit, toDepositConversionRate, digits, needToRound);
	}
}
