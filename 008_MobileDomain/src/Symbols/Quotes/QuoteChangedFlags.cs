/*
 * Mutable set of per-price change flags, set one by one by whoever applies a quote update, with a
 * shortcut for any change and a conversion to one combined QuoteType.
 */
namespace Mobile.Domain.Symbols.Quotes;

public class QuoteChangedFlags : IQuoteChangedFlags
{
    public bool WasBidChanged { get; set; }
    public bool WasAskChanged { get; set; }
    public bool WasHighChanged { get; set; }
    public bool WasLowChanged { get; set; }
    public bool WasOpenChanged { get; set; }
    public bool WasAnyQuoteChanged => WasAskChanged || WasBidChanged || WasHighChanged || WasLowChanged || WasOpenChanged;

    /// <summary>
    /// Ors in one QuoteType member for each set flag. With no flag set, the result is
    /// default(QuoteType).
    /// </summary>
    public QuoteType ToQuoteType()
    {
        var quoteType = default(QuoteType);

        if (WasAskChanged)
        {
            quoteType |= QuoteType.Ask;
        }

        if (WasBidChanged)
        {
            quoteType |= QuoteType.Bid;
        }

        if (WasHighChanged)
        {
            quoteType |= QuoteType.High;
        }

        if (WasLowChanged)
        {
            quoteType |= QuoteType.Low;
        }

        if (WasOpenChanged)
        {
            quoteType |= QuoteType.Open;
        }

        return quoteType;
    }
}
