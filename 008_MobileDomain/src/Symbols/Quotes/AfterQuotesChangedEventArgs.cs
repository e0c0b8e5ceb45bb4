/*
 * Holds the symbol id and change flags of one quote update.
 */
namespace Mobile.Domain.Symbols.Quotes;

public class AfterQuotesChangedEventArgs(long symbolId, IQuoteChangedFlags flags)
{
    public long SymbolId { get; } = symbolId;
    public IQuoteChangedFlags Flags { get; } = flags;
}
