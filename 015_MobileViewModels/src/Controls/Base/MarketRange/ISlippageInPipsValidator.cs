/*
 * Checks slippage in pips against a price and digits info, and returns a nullable string.
 */
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Controls.Base.MarketRange;

public interface ISlippageInPipsValidator
{
    string? SlippageInPipsIsValid(decimal rangeInPips, decimal? price, DigitsInfo digitsInfo);
}
