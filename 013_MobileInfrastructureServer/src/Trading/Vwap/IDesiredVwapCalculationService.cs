/*
 * Computes a desired VWAP from a symbol, trade side, size and calculation mode.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Trading.Vwap;

public interface IDesiredVwapCalculationService
{
    /// <summary>
    /// The result is nullable, so callers must handle a missing value.
    /// </summary>
    decimal? CalculateDesiredVwap(ISymbol symbolModel, TradeSide tradeSide, Size size,
        VwapCalculationMode vwapCalculationMode);
}
