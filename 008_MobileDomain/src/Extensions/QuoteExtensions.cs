/*
 * Turns decimal, double and nullable decimal prices into Quote values, taking digits info directly
 * or from a symbol. The nullable overloads return null for a null price, and a formatting helper
 * supplies a fallback for a missing quote.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Extensions
{
public static class QuoteExtensions
{
    public static decimal GetDecimalValue(this Quote quote) => quote.Value;

    public static Quote ToQuote(this decimal value, DigitsInfo digitsInfo) => new Quote(digitsInfo, value);
    /// <summary>
    /// The explicit double-to-decimal cast throws OverflowException for NaN, infinity or values
    /// outside the decimal range.
    /// </summary>
    public static Quote ToQuote(this double price, DigitsInfo digitsInfo) => ToQuote((decimal)price, digitsInfo);
    public static Quote? ToQuote(this decimal? value, DigitsInfo digitsInfo) => value?.ToQuote(digitsInfo);

    public static Quote ToQuote(this double price, ISymbol symbol)
    {
        return ToQuote(price, symbol.DigitsInfo);
    }

    public static Quote ToQuote(this decimal price, ISymbol symbol)
    {
        return ToQuote(price, symbol.DigitsInfo);
    }

    public static Quote? ToQuote(this decimal? price, ISymbol symbol)
    {
        return price?.ToQuote(symbol.DigitsInfo);
    }

    /// <summary>
    /// A null quote gives the default text, "-" unless the caller passes another.
    /// </summary>
    public static string GetFormattedPriceOrDefault(this Quote? quote, string @default = "-") => quote.HasValue ? quote.Value.GetFormattedPrice() : @default;
}
}
