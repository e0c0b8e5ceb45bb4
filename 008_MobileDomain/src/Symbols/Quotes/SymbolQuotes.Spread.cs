namespace Mobile.Domain.Symbols.Quotes;

public partial class SymbolQuotes
{
    /// <summary>
    /// Spread in pips, ask minus bid. Null until both sides have been received.
    /// </summary>
    public void RecalculateSpread()
    {
        if (!_isAskReceived || !_isBidReceived || _ask is not { } ask || _bid is not { } bid)
        {
            _spread = null;
            return;
        }

        _spread = (ask.Value - bid.Value) / DigitsInfo.PipSize;
    }
}
