/*
 * Adapts a QuotesChangedListenerDelegate to IQuotesChangedListener, so a plain method can be
 * registered as a listener. Each OnQuotesChanged call passes the flags on unchanged.
 */
namespace Mobile.Domain.Symbols.Quotes;

public class QuotesChangedEventListener : IQuotesChangedListener
{
    private readonly QuotesChangedListenerDelegate _delegate;

    public QuotesChangedEventListener(QuotesChangedListenerDelegate @delegate)
    {
        _delegate = @delegate;
    }

    public void OnQuotesChanged(IQuoteChangedFlags quoteChangedFlags)
    {
        _delegate(quoteChangedFlags);
    }

    public delegate void QuotesChangedListenerDelegate(IQuoteChangedFlags flags);
}
