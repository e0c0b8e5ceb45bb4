/*
 * Holds a symbol's bid, ask, high, low, open and spread, along with the ask and bid trend
 * directions and the digit settings, and notifies listeners about quote changes. High, low and
 * constructor prices are converted to Quote with ToQuote, using the DigitsInfo current at that
 * moment. The update methods only store values and raise the direction events. QuotesChanged and
 * the registered listeners fire only when RaiseQuotesChangedEvent is called, so subscribers hear
 * about an update only after that call.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols.Trend;

namespace Mobile.Domain.Symbols.Quotes;

public partial class
    SymbolQuotes : IWritableSymbolQuotesWithDigitsUpdate
{
    private readonly Event<IQuotesChangedListener> _quotesChangedEvent = new();
    private Quote? _ask;
    private TrendDirection _askDirection;
    private Quote? _bid;
    private TrendDirection _bidDirection;
    private DigitsInfo _digitsInfo;

    private Quote? _high;
    /// <summary>
    /// A side counts as received only once a real value has arrived. A null or zero price passed to
    /// the constructor counts as not received.
    /// </summary>
    private bool _isAskReceived;
    private bool _isBidReceived;
    private Quote? _low;
    private decimal? _open;
    private decimal? _spread;

    public SymbolQuotes(
        int digits,
        int pipPosition,
        decimal? high = null,
        decimal? low = null,
        decimal? bid = null,
        decimal? ask = null,
        TrendDirection? bidDirection = null,
        TrendDirection? askDirection = null,
        decimal? open = null)
    {
        _digitsInfo = new DigitsInfo(digits, pipPosition);

        _high = high.ToQuote(DigitsInfo);
        _low = low.ToQuote(DigitsInfo);
        _ask = ask.ToQuote(DigitsInfo);
        _bid = bid.ToQuote(DigitsInfo);

        _bidDirection = bidDirection ?? TrendDirection.Same;
        _askDirection = askDirection ?? TrendDirection.Same;
        _open = open;
        // Example: ask = 0 stores whatever ToQuote returns for it, but marks the ask as not
        // received until UpdateAsk is called.
        _isAskReceived = ask != null && ask != 0;
        _isBidReceived = bid != null && bid != 0;

        RecalculateSpread();
    }

    public Quote? Bid => _bid;
    public Quote? Ask => _ask;

    public bool IsAskReceived => _isAskReceived;

    public bool IsBidReceived => _isBidReceived;

    public Quote? High => _high;

    public Quote? Low => _low;

    public decimal? Open => _open;

    public decimal? Spread => _spread;

    public TrendDirection AskDirection
    {
        get => _askDirection;
        // AskDirectionChanged is raised only when the direction actually differs. The BidDirection
        // setter below follows the same rule.
        private set
        {
            if (_askDirection == value)
            {
                return;
            }

            _askDirection = value;
            AskDirectionChanged.Raise();
        }
    }

    public TrendDirection BidDirection
    {
        get => _bidDirection;
        private set
        {
            if (_bidDirection == value)
            {
                return;
            }

            _bidDirection = value;
            BidDirectionChanged.Raise();
        }
    }

    public IEvent<IQuotesChangedListener> QuotesChangedEvent => _quotesChangedEvent;
    
    public event Action<QuoteType>? QuotesChanged;
    public event Action? AskDirectionChanged;
    public event Action? BidDirectionChanged;
    public DigitsInfo DigitsInfo => _digitsInfo;

    /// <summary>
    /// QuotesChanged subscribers get the flags reduced to a QuoteType first. Then each registered
    /// listener gets the full flags.
    /// </summary>
    public void RaiseQuotesChangedEvent(IQuoteChangedFlags quoteChangedFlags)
    {
        var quoteType = quoteChangedFlags.ToQuoteType();
        QuotesChanged.Raise(quoteType);

        _quotesChangedEvent.ForEachListener(listener => listener.OnQuotesChanged(quoteChangedFlags));
    }

    /// <summary>
    /// Stores the Quote exactly as given, unlike High and Low, which are converted with DigitsInfo,
    /// and marks the ask as received.
    /// </summary>
    public void UpdateAsk(Quote newValue, TrendDirection trendDirection)
    {
        _ask = newValue;
        AskDirection = trendDirection;
        _isAskReceived = true;
    }

    public void UpdateBid(Quote newValue, TrendDirection trendDirection)
    {
        _bid = newValue;
        BidDirection = trendDirection;
        _isBidReceived = true;
    }
    
    public void UpdateOpen(decimal newValue)
    {
        _open = newValue;
    }

    public void UpdateHigh(decimal newValue)
    {
        _high = newValue.ToQuote(DigitsInfo);
    }

    public void UpdateLow(decimal newValue)
    {
        _low = newValue.ToQuote(DigitsInfo);
    }

    /// <summary>
    /// Resets both sides to not received with no price, refreshes the spread through
    /// RecalculateSpread, and notifies with both the ask and bid flags set. The directions keep
    /// their last values.
    /// </summary>
    public void SetQuotesUnsubscribed()
    {
        _isBidReceived = false;
        _isAskReceived = false;
        _ask = null;
        _bid = null;
        RecalculateSpread();

        RaiseQuotesChangedEvent(new QuoteChangedFlags { WasAskChanged = true, WasBidChanged = true });
    }

    /// <summary>
    /// This affects only later conversions in UpdateHigh and UpdateLow. Quotes already stored keep
    /// their current form.
    /// </summary>
    public void UpdateDigitsInfo(int digits, int pipPosition)
    {
        _digitsInfo = new DigitsInfo(digits, pipPosition);
    }
}
