/*
 * Reports which quote kinds changed in one update and converts those flags to a QuoteType value.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface IQuoteChangedFlags
    {
        bool WasBidChanged { get; }

        bool WasAskChanged { get; }

        bool WasHighChanged { get; }

        bool WasLowChanged { get; }

        bool WasOpenChanged { get; }

        bool WasAnyQuoteChanged { get; }

        QuoteType ToQuoteType();
    }
}
