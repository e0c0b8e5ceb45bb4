/*
 * Computes position profit figures. CalculateProfits turns the price move between entry and
 * estimated close into a rounded gross profit in the deposit asset, scaled by pips and stake or by
 * volume and conversion rate. It then derives net figures by adding swap, commissions and a
 * conversion fee proportional to gross profit. Public helpers also compute quote-asset profit from
 * pips, reverse a gross profit into a volume or price difference, and compute the fee itself,
 * which is zero when quote and deposit assets are equal.
 */
namespace Mobile.Domain.Trade.Calculations;

using ILogger = Core.Tools.Application.Instrumentation.Log.ILogger;
using LoggerFactory = Core.Tools.Application.Instrumentation.Log.LoggerFactory;
using Symbols;
using Mobile.Domain.Trading.Positions;
using System;
using Traders;
using Sizes;
using Mobile.Domain.Extensions;


public static class ProfitCalculationService
{
	/// <summary>
	/// Equal assets by == need no conversion, so the rate becomes 0; otherwise the given rate is
	/// returned.
	/// </summary>
	public static decimal CalculateConversionFeeRate(IAsset quoteAsset, IAsset depositAsset, decimal pnlConversionFeeRate)
	{
		return quoteAsset == depositAsset
			? 0
			: pnlConversionFeeRate;
	}
	public static IPositionProfits CalculateProfits(IPositionForCalculation position, decimal? estimatedClosePrice,
		int profitAssetDigits, decimal pnlConversionFeeRate)
	{
		var quoteToDepositConversionRate = position.GetQuoteToDepositConversionRate();

		// Either missing value ends the calculation early, returning a PositionProfits from its
		// parameterless constructor.
		if (quoteToDepositConversionRate == null || estimatedClosePrice == null)
		{
			return new PositionProfits();
		}

		var grossProfit = CalculateGrossProfitInDepositAsset(position.TradeSide, estimatedClosePrice, position.EntryPrice,
			position.Size, quoteToDepositConversionRate.Value, profitAssetDigits, position.SymbolPipPosition);
		var totalCommission = position.Commissions.TotalCommission;
		var swap = position.Swap;
		// Both net figures share gross profit, swap and the fee, but netProfit adds the commission
		// twice and the second adds it once. With gross 100, swap -2, commission -3 and rate 0.01,
		// the fee is 1, so net is 93 and the other figure 96.
		var netProfit =
			CalculateNetProfitFromRate(grossProfit, swap, totalCommission * 2, pnlConversionFeeRate);
		var netProfitNoClosingCommission =
			CalculateNetProfitFromRate(grossProfit, swap, totalCommission, pnlConversionFeeRate);

		return new PositionProfits(grossProfit, netProfit, netProfitNoClosingCommission);
	}

	public static decimal CalculateGrossProfitInDepositAsset(
		TradeSide tradeSide,
		decimal? estimatedClosePrice,
		decimal?    entryPrice,
		Size        size,
		decimal     quoteToDepositConversionRate,
		int         profitAssetDigits,
		int         pipPosition)
	{
		// The sign makes a favourable move positive: Buy gains when close exceeds entry, and every
		// other side gains when entry exceeds close.
		var priceDifference = CalculatePriceDifference(tradeSide, estimatedClosePrice, entryPrice);

		return CalculateGrossProfitInDepositAsset(priceDifference, size, quoteToDepositConversionRate, profitAssetDigits, pipPosition);
	}

	public static decimal? CalculateGrossProfitInQuoteAsset(ISymbol symbol, decimal volume, decimal pips)
	{
		try
		{
			// Quote-asset profit is pips × pip size × volume and is not rounded; for example, 10
			// pips × 0.0001 × 100000 gives 100.
			return pips * symbol.DigitsInfo.PipSize * volume;
		}
		catch (OverflowException)
		{
			// Presumably when we select *huge* tp and *huge* sl, we get overflown. We'd rather not show calculation,
			// than have data refresh error inside a client app.
			_logger.Warn($"OverflowException additional data. Pips: {pips}; Volume: {volume}; Symbol: {symbol.Name}; PipSize: {symbol.DigitsInfo.PipSize}");
			// An overflowing product is logged and becomes null, so callers must handle a missing
			// result.
			return null;
		}
	}

	private static decimal CalculateGrossProfitInDepositAsset(decimal priceDifference, Size size,
		decimal toDepositConversionRate, int profitAssetDigits, int pipPosition)
	{
		// Stake sizes ignore the conversion rate. For example, difference 0.0012 with pipPosition
		// 4 and stake 5 gives 0.0012 × 10000 × 5 = 60.
		if (size.Kind == DomainSizeKind.Stake)
		{
			var pips = (decimal)Math.Pow(10, pipPosition);
			return RoundGrossProfit(
				priceDifference * pips * size.Stake, profitAssetDigits);
		}

		return CalculateGrossProfitInDepositAsset(priceDifference, size.Volume, toDepositConversionRate,
			profitAssetDigits);
	}

	private static decimal CalculateGrossProfitInDepositAsset(decimal priceDifference, decimal volume,
		decimal toDepositConversionRate, int profitAssetDigits)
	{
		// For example, difference 0.002 × volume 1000 × rate 1.1 gives 2.2 before rounding.
		return RoundGrossProfit(priceDifference * volume * toDepositConversionRate, profitAssetDigits);
	}

	public static decimal ReverseGrossProfitToVolumeOrPriceDifference(decimal priceDifferenceOrVolume,
		decimal grossProfit,
		decimal toDepositConversionRate, int digits, bool needToRound = true)
	{
		// Reverses price difference × volume × rate: passing one factor returns the other. For
		// example, gross 2.2 with volume 1000 and rate 1.1 gives 0.002. A zero divider returns 0
		// instead of throwing DivideByZeroException.
		var divider = priceDifferenceOrVolume * toDepositConversionRate;

		if (divider == 0)
		{
			return 0;
		}

		var priceDifferenceOrVolumeReverse = grossProfit / divider;

		return needToRound
			? Math.Round(priceDifferenceOrVolumeReverse, digits)
			: priceDifferenceOrVolumeReverse;
	}

	private static decimal RoundGrossProfit(decimal grossProfit, int profitAssetDigits)
	{
		// Math.Round on decimal rounds midpoints to even, so 0.125 at two digits becomes 0.12.
		// When the rounded value is 0, the unrounded amount goes to the Floor extension with the
		// same digits instead.
		var roundedToProfitAssetDigits = Math.Round(grossProfit, profitAssetDigits);
		return roundedToProfitAssetDigits != 0
			? roundedToProfitAssetDigits
			: grossProfit.Floor(profitAssetDigits);
	}

	private static decimal CalculateNetProfit(decimal grossProfit, decimal swap, decimal commissions)
	{
		return grossProfit + swap + commissions;
	}

	private static decimal CalculateNetProfitWithConversionFee(decimal grossProfit, decimal swap, decimal commissions, decimal pnlConversionFee)
	{
		var netProfit = CalculateNetProfit(grossProfit, swap, commissions);
		return netProfit + pnlConversionFee;
	}

	private static decimal CalculateNetProfitFromRate(decimal grossProfit, decimal swap, decimal commissions,
		decimal pnlConversionFeeRate)
	{
		// The fee is gross profit times the rate and is added to net profit, so its sign follows
		// gross profit; a rate of 0 adds nothing.
		var pnlConversionFee = grossProfit * pnlConversionFeeRate;

		return CalculateNetProfitWithConversionFee(grossProfit, swap, commissions, pnlConversionFee);
	}

	public static decimal CalculateNetProfit(decimal grossProfit, decimal swap, Commissions commissions,
		decimal pnlConversionFee)
	{
		var totalCommission = commissions.TotalCommission;

		return CalculateNetProfitWithConversionFee(grossProfit, swap, totalCommission, pnlConversionFee);
	}

	private static decimal CalculatePriceDifference(TradeSide tradeSide, decimal? estimatedClosePrice, decimal? entryPrice)
	{
		// A missing price counts as 0 in the difference.
		return tradeSide == TradeSide.Buy
			? (estimatedClosePrice ?? 0) - (entryPrice ?? 0)
			: (entryPrice ?? 0) - (estimatedClosePrice ?? 0);
	}

	public static decimal CalculatePnlConversionFee(IAsset  quoteAsset, IAsset depositAsset,
		decimal? grossProfit, decimal pnlConversionFeeRate)
	{
		// A missing gross profit gives a zero fee. Otherwise the same equal-asset rule as
		// CalculateConversionFeeRate applies, but the fee amount is returned.
		if (grossProfit == null)
		{
			return 0;
		}

		return quoteAsset == depositAsset 
			? 0 
			: grossProfit.Value * pnlConversionFeeRate;
	}

	private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(ProfitCalculationService));
}
