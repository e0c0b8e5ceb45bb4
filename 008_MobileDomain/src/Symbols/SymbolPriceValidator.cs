namespace Mobile.Domain.Symbols;

/// <summary>
/// Checks a price typed for a symbol before it is compared with the market.
/// </summary>
public static class SymbolPriceValidator
{
    /// <summary>
    /// A valid price is above zero and has no more decimals than the symbol quotes, so it is
    /// unchanged by rounding to the symbol's digits. Without digits (-1) any positive price is
    /// valid.
    /// </summary>
    public static bool IsValidPrice(decimal price, ISymbol symbol)
    {
        if (price <= 0)
        {
            return false;
        }

        var digitsInfo = symbol.DigitsInfo;
        return digitsInfo == null || digitsInfo.RoundPrice(price) == price;
    }
}
