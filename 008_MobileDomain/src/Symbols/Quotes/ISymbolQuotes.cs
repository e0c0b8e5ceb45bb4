/*
 * Read-only quotes for one symbol: bid, ask, open, high and low, each of which may be null, plus a
 * spread. It also gives the trend directions for bid and ask, and flags telling whether bid and
 * ask have arrived. Changes are announced through a listener event, through an event typed by
 * QuoteType, and through separate events for each direction.
 */
using Mobile.Domain.Application.Events;
using Mobile.Domain.Symbols.Trend;
using System;

namespace Mobile.Domain.Symbols.Quotes
{
    /// <summary>
    /// Предоставляет котировки для оценки позиции
    /// </summary>
    public interface ISymbolQuotes
    {
        DigitsInfo DigitsInfo { get; }
        Quote? Bid { get; }
        Quote? Ask { get; }
        decimal? Open { get; }
        Quote? High { get; }
        Quote? Low { get; }
        decimal? Spread { get; }

        TrendDirection BidDirection { get; }

        TrendDirection AskDirection { get; }

        bool IsBidReceived { get; }

        bool IsAskReceived { get; }

        IEvent<IQuotesChangedListener> QuotesChangedEvent { get; }

        event Action<QuoteType> QuotesChanged;

        event Action AskDirectionChanged;

        event Action BidDirectionChanged;
    }
}
