/*
 * Converts a stake to an optional volume for a symbol, given an optional exchange rate.
 */
namespace Mobile.Domain.Symbols.Quotes.Vwap
{
    public interface IStakeToVolumeConversionService
    {
        decimal? Convert(ISymbol symbolModel, decimal stake, decimal? quoteToDepositExchangeRate);
    }
}
