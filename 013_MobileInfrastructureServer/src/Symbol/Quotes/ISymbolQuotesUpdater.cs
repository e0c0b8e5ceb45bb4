/*
 * Applies a spot quote to writable symbol quotes and returns flags describing what changed.
 */
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Infrastructure.Server.Symbol.Quotes;

public interface ISymbolQuotesUpdater
{
	IQuoteChangedFlags UpdateQuote(IWritableSymbolQuotes writableSymbolQuotes, ISpotQuote spotQuote);
}
