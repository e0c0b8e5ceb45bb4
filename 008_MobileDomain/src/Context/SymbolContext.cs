/*
 * Holds the current symbol and republishes its readiness, quote, update and ask/bid direction
 * events as its own, so consumers subscribe once here and keep receiving events when the symbol is
 * swapped. Replacing Value detaches every handler from the old symbol, attaches them to the new
 * one, replays IsReadyChanged and QuotesChanged for QuoteType.All, and only then raises
 * ValueChanged. Dispose detaches from whichever symbol is current.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Listeners;
using Mobile.Domain.Symbols;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.Domain.Context;

public sealed class SymbolContext : MemoryTrackingObject, ISymbolContext, IUpdatedEventListener
{
    private ISymbol _value;

    public SymbolContext(ISymbol value)
    {
        _value = value;
        SubscribeToSymbol();
    }

    public ISymbol Value
    {
        get => _value;
        set
        {
            if (Equals(_value, value))
                return;

            var oldValue = _value;
            _value = value;
            OnValueChanged(oldValue);
            ValueChanged.Raise();
        }
    }

    public event Action ValueChanged;
    public event Action<QuoteType> QuotesChanged;
    public event Action IsReadyChanged;
    public event Action Updated;
    public event Action AskDirectionChanged;
    public event Action BidDirectionChanged;

    /// <summary>
    /// Called through IUpdatedEventListener once this object is added to the symbol's UpdatedEvent,
    /// and forwarded as Updated.
    /// </summary>
    public void OnUpdated() => 
        Updated.Raise();

    private void OnIsReadyChanged() =>
        IsReadyChanged.Raise();

    private void OnValueChanged(ISymbol oldValue)
    {
        UnsubscribeFromSymbol(oldValue);
        SubscribeToSymbol();
    }

    private void SubscribeToSymbol()
    {
        Value.IsReadyChanged += OnIsReadyChanged;
        Value.QuotesChanged += OnQuotesChanged;
        Value.UpdatedEvent.AddListener(this, true);
        Value.AskDirectionChanged += OnAskDirectionChanged;
        Value.BidDirectionChanged += OnBidDirectionChanged;

        // Replaying these after every subscription makes listeners re-read readiness and all
        // quotes of the symbol just attached, whose state may differ from the previous one.
        OnIsReadyChanged();
        OnQuotesChanged(QuoteType.All);
    }

    private void OnAskDirectionChanged() => AskDirectionChanged.Raise();

    private void OnBidDirectionChanged() => BidDirectionChanged.Raise();

    private void OnQuotesChanged(QuoteType quoteType) => 
        QuotesChanged.Raise(quoteType);

    /// <summary>
    /// Mirrors SubscribeToSymbol handler for handler; a handler added there without a matching
    /// removal here would keep an old symbol feeding this context.
    /// </summary>
    private void UnsubscribeFromSymbol(ISymbol symbol)
    {
        symbol.IsReadyChanged -= OnIsReadyChanged;
        symbol.QuotesChanged -= OnQuotesChanged;
        symbol.UpdatedEvent.RemoveListener(this);
        symbol.AskDirectionChanged -= OnAskDirectionChanged;
        symbol.BidDirectionChanged -= OnBidDirectionChanged;
    }

    public void Dispose() => UnsubscribeFromSymbol(Value);
}
