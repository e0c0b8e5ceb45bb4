/*
 * Applies an incoming spot quote to a symbol's writable quotes field by field and reports which
 * fields changed. A field is written only when the incoming value is present and differs from the
 * current one, so a missing value leaves the field as it was. Ask and bid updates carry a trend
 * direction computed against the previous quote, and a change on either side triggers a spread
 * recalculation. A change event carrying the flags is raised once, and only when something
 * changed.
 */
using Core.Container;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

[Export(typeof(ISymbolQuotesUpdater))]
public class SymbolQuotesUpdater : ISymbolQuotesUpdater
{
    private readonly ITrendDirectionCalculator _trendDirectionCalculator;

    public SymbolQuotesUpdater(ITrendDirectionCalculator trendDirectionCalculator)
    {
        _trendDirectionCalculator = trendDirectionCalculator;
    }

    public IQuoteChangedFlags UpdateQuote(IWritableSymbolQuotes writableSymbolQuotes, ISpotQuote spotQuote)
    {
        // Ask, bid, open, high and low are applied in that order, each on its own, and each flag
        // records only its own field.
        QuoteChangedFlags quoteChangedFlags = new()
        {
            WasAskChanged = TryApplyAsk(writableSymbolQuotes, spotQuote.Ask),
            WasBidChanged = TryApplyBid(writableSymbolQuotes, spotQuote.Bid),
            WasOpenChanged = TryUpdateOpen(writableSymbolQuotes, spotQuote.Open),
            WasHighChanged = TryUpdateHigh(writableSymbolQuotes, spotQuote.High),
            WasLowChanged = TryUpdateLow(writableSymbolQuotes, spotQuote.Low)
        };

        // The spread is recalculated once after both sides are applied, so it uses the new ask and
        // bid together.
        if (quoteChangedFlags.WasAskChanged || quoteChangedFlags.WasBidChanged)
        {
            writableSymbolQuotes.RecalculateSpread();
        }

        // Quotes that carry no new values raise no event.
        if (quoteChangedFlags.WasAnyQuoteChanged)
        {
            writableSymbolQuotes.RaiseQuotesChangedEvent(quoteChangedFlags);
        }

        return quoteChangedFlags;
    }

    private static bool TryUpdateLow(IWritableSymbolQuotes quotes, decimal? quoteLow)
    {
        // The lifted != treats a missing current Low as different: a current Low of null and an
        // incoming 1.5 give true, so the value is written.
        if (quoteLow.HasValue && quoteLow != quotes.Low?.Value)
        {
            quotes.UpdateLow(quoteLow.Value);

            return true;
        }

        return false;
    }

    private static bool TryUpdateHigh(IWritableSymbolQuotes quotes, decimal? quoteHigh)
    {
        if (quoteHigh.HasValue && quoteHigh != quotes.High?.Value)
        {
            quotes.UpdateHigh(quoteHigh.Value);

            return true;
        }

        return false;
    }

    private static bool TryUpdateOpen(IWritableSymbolQuotes quotes, decimal? quoteOpen)
    {
        // Open is compared to quotes.Open directly, not through a Quote's Value as Low and High
        // are.
        if (quoteOpen.HasValue && quoteOpen != quotes.Open)
        {
            quotes.UpdateOpen(quoteOpen.Value);

            return true;
        }

        return false;
    }

    private bool TryApplyBid(IWritableSymbolQuotes quotes, decimal? quoteBid)
    {
        Quote? previousBid = quotes.Bid;

        // The incoming value is compared with the previous quote's Value; a missing previous bid
        // counts as different, so the first bid is always applied.
        if (!quoteBid.HasValue || quoteBid == previousBid?.Value)
        {
            return false;
        }

        Quote bidQuote = new(quotes.DigitsInfo, quoteBid.Value);
        // For example, a previous bid of 1.2345 and an incoming 1.2350 build a new Quote with the
        // symbol's digits info, and the trend is computed from the previous quote, which may be
        // null, to the new one.
        quotes.UpdateBid(bidQuote, _trendDirectionCalculator.CalculateTrendDirection(previousBid, bidQuote));

        return true;
    }

    private bool TryApplyAsk(IWritableSymbolQuotes quotes, decimal? quoteAsk)
    {
        // Kept before the update so the trend compares the old ask with the new one.
        Quote? previousAsk = quotes.Ask;

        if (!quoteAsk.HasValue || quoteAsk == previousAsk?.Value)
        {
            return false;
        }

        Quote askQuote = new(quotes.DigitsInfo, quoteAsk.Value);
        quotes.UpdateAsk(askQuote, _trendDirectionCalculator.CalculateTrendDirection(previousAsk, askQuote));

        return true;
    }
}
