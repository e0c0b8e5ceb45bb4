/*
 * Listener that receives the flags describing which quotes changed.
 */
namespace Mobile.Domain.Symbols.Quotes
{
    public interface IQuotesChangedListener
    {
        void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags);
    }
}
