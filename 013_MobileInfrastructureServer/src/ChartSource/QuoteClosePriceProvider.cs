/*
 * Chooses a close price from a spot quote's bid, falling back to the symbol's stored bid.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.ChartSource;

[Export(InstanceKind.Transient, typeof(IQuoteClosePriceProvider))]
public class QuoteClosePriceProvider : IQuoteClosePriceProvider
{
    /// <summary>
    /// The spot quote's bid takes priority; the stored bid is used only when the spot bid is null.
    /// With neither, this returns false and sets closePrice to zero.
    /// </summary>
    public bool TryGetClosePrice(ISpotQuote spotQuote, ISymbolQuotes symbolQuotes, out decimal closePrice)
    {
        if (spotQuote.Bid != null)
        {
            closePrice = spotQuote.Bid.Value;
        }
        else if (symbolQuotes.Bid != null)
        {
            closePrice = symbolQuotes.Bid.Value.Value;
        }
        else
        {
            closePrice = default;

            return false;
        }

        return true;
    }
}
