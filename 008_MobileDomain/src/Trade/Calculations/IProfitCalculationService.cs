using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Trade.Calculations;

public interface IProfitCalculationService
{
    /// <summary>
    /// Takes the same four inputs that IDealProfit exposes.
    /// </summary>
    decimal CalculateNetProfit(
        decimal grossProfit,
        decimal swap,
        Commissions commissions,
        decimal pnlConversionFee);

    /// <summary>
    /// Converts from the quote asset by quoteToDepositConversionRate. Example: a buy from 1.1000 to
    /// 1.1050 on 10,000 units is 50 in the quote asset; at a rate of 0.9 that is 45 in the deposit
    /// asset.
    /// </summary>
    decimal CalculateGrossProfitInDepositAsset(
        TradeSide tradeSide,
        decimal price,
        decimal basePrice,
        Size size,
        decimal quoteToDepositConversionRate,
        int profitAssetDigits,
        int pipPosition);

    /// <summary>
    /// Both closePrice and the result are nullable, so callers must handle getting no entry price.
    /// </summary>
    decimal? CalculateEntryPriceFromGrossProfit(
        decimal grossProfit,
        decimal quoteToDepositConversionRate,
        decimal closedVolume,
        decimal? closePrice,
        TradeSide tradeSide);

    decimal? CalculateGrossProfitInQuoteAsset(
        ISymbol symbol,
        decimal volume,
        decimal pips);

    /// <summary>
    /// profitsGrossProfit is nullable, matching IPositionProfits.GrossProfit.
    /// </summary>
    decimal CalculatePnlConversionFee(
        IAsset symbolQuoteAsset,
        IAsset depositAsset,
        decimal? profitsGrossProfit,
        decimal positionPnlConversionFeeRate);

    /// <summary>
    /// Reverse of <see cref="CalculateGrossProfitInDepositAsset"/>
    /// </summary>
    /// <param name="priceDifferenceOrVolume">How much was the price changed - <see cref="Mobile.Domain.Symbols.ISymbol.PipSize"/></param>
    /// <param name="profitAssetDigits"><see cref="Mobile.Domain.Symbols.IAsset.Digits"/>Number of digits after a decimal point in the profit currency</param>
    /// <param name="grossProfit"><see cref="Mobile.Domain.Deals.IDeal`1.GrossProfit"/></param>
    /// <param name="needToRound">Result will be rounded to digits of profit asset if true or without rounding if false</param>
    decimal ReverseGrossProfitToVolumeOrPriceDifference(decimal priceDifferenceOrVolume, decimal grossProfit, decimal toDepositConversionRate, int digits, bool needToRound = true);
}
