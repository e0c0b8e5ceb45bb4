/*
 * A plain holder for a symbol's digits information and its latest ask and bid quotes. The symbol
 * provider creates it on the UI thread from a main-thread snapshot and overwrites Ask and Bid in
 * place when quotes change.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.ViewModels.Chart.Symbol;

public class ThreadSafeChartSymbol : IThreadSafeChartSymbol
{
    private Quote? _ask;
    private Quote? _bid;
    private DigitsInfo _digitsInfo;

    public ThreadSafeChartSymbol(DigitsInfo digitsInfo, Quote? ask, Quote? bid)
    {
        _digitsInfo = digitsInfo;
        _ask = ask;
        _bid = bid;
    }

    public DigitsInfo DigitsInfo
    {
        get
        {
            return _digitsInfo;
        }

        set
        {
            _digitsInfo = value;
        }
    }

    public Quote? Bid
    {
        get
        {
            return _bid;
        }

        set
        {
            _bid = value;
        }
    }

    public Quote? Ask
    {
        get
        {
            return _ask;
        }

        set
        {
            _ask = value;
        }
    }
}
