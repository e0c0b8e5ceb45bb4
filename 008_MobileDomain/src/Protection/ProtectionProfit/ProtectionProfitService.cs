/*
 * Computes the pip distance between a trade's entry price and an optional protection price. The
 * injected pips calculation service does the arithmetic, using the symbol's pip size and a
 * direction flag that is true only for buys.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Protection.ProtectionProfit;

[Export(InstanceKind.SingleInstance, As = typeof(IProtectionProfitService))]
public class ProtectionProfitService : IProtectionProfitService
{
    protected readonly IPipsCalculationService PipsCalculationService;

    public ProtectionProfitService(IPipsCalculationService pipsCalculationService)
    {
        PipsCalculationService = pipsCalculationService;
    }

    public decimal CalculatePips(double? protectionPrice, double entryPrice, TradeSide tradeSide, DigitsInfo digitsInfo)
    {
        // A null protection price returns 0 pips rather than failing.
        var protectionPips = 0m;

        if (protectionPrice.HasValue)
        {
            // The entry price is wrapped in a Quote with the digits info, and the quote's Value
            // and pip size are what is passed on. A double that is NaN or infinite throws
            // OverflowException on the decimal cast.
            var entryPriceQuote = new Quote(digitsInfo, (decimal)entryPrice);
            protectionPips = PipsCalculationService.CalculateProfitInPips(tradeSide == TradeSide.Buy, entryPriceQuote.Value, (decimal)protectionPrice.Value, entryPriceQuote.DigitsInfo.PipSize);
        }

        return protectionPips;
    }
}
