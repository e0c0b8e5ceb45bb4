/*
 * Computes pips between a nullable protection price and the entry price, for a trade side and
 * digits info.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection.ProtectionProfit
{
    public interface IProtectionProfitService
    {
        decimal CalculatePips(double? protectionPrice, double entryPrice,
            TradeSide tradeSide, DigitsInfo digitsInfo);
    }
}
