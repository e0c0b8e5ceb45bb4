/*
 * Loads bid and ask tick history for one symbol and merges them into a single time-ordered series
 * of bid/ask pairs. The constructor creates two providers from the factory and starts both loads
 * at once. Each Loaded handler stores its array and calls TryCombineQuotes, which waits until both
 * arrays are present and then completes the promise once. Cleanup unsubscribes from both providers
 * and stops their loads.
 */
using Mobile.Domain.Chart;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TickData;

namespace Mobile.Infrastructure.Server.ChartSource.Ticks;

public class GetTicksHistoryPromise : Promise<ChartSourcePromiseResult>
{
    private readonly IHistoricalTicksProvider _askProvider;

    private readonly IHistoricalTicksProvider _bidProvider;

    private ITickData[]? _asks;

    private ITickData[]? _bids;

    [Obsolete("Use async await instead")]
    public GetTicksHistoryPromise(
        ISymbol symbolModel,
        DateTime endTime,
        int count,
        Func<IHistoricalTicksProvider> historicalTicksProviderFactory,
        CancellationToken cancellationToken)
        : this(symbolModel, null, endTime, count, historicalTicksProviderFactory, cancellationToken)
    {
    }

    /// <summary>
    /// A null fromTimestamp is passed on to both load tasks unchanged, as the shorter constructor
    /// does.
    /// </summary>
    [Obsolete("Use async await instead")]
    public GetTicksHistoryPromise(
        ISymbol symbolModel,
        DateTime? fromTimestamp,
        DateTime endTime,
        int count,
        Func<IHistoricalTicksProvider> historicalTicksProviderFactory,
        CancellationToken cancellationToken)
        : base(cancellationToken)
    {
        _bidProvider = historicalTicksProviderFactory();
        _bidProvider.Loaded += OnBidLoaded;
        _bidProvider.GetTickData(
            new LoadTickDataTask(count, fromTimestamp, endTime, symbolModel, QuoteType.Bid));

        _askProvider = historicalTicksProviderFactory();
        _askProvider.Loaded += OnAskLoaded;
        _askProvider.GetTickData(
            new LoadTickDataTask(count, fromTimestamp, endTime, symbolModel, QuoteType.Ask));
    }

    /// <summary>
    /// Both empty gives the shared empty result. If only one side has ticks, the merge drops them
    /// all, because no tick from the other side comes before them.
    /// </summary>
    private void TryCombineQuotes()
    {
        if (_bids == null || _asks == null)
        {
            return;
        }

        if (_bids.Length == 0 && _asks.Length == 0)
        {
            RaiseCompleted(ChartSourcePromiseResult.CreateSuccess(TicksSourceData.Empty));

            return;
        }

        var data = CombineQuotes();

        RaiseCompleted(ChartSourcePromiseResult.CreateSuccess(data));
    }

    /// <summary>
    /// Two-pointer merge over arrays sorted by time. Each row pairs a tick with the latest earlier
    /// tick from the other side, and its flags mark which side changed. Example: bids at 1,3,5 and
    /// asks at 3,6: bid 1 is dropped, 3 is a joint row, 5 pairs bid 5 with ask 3, and 6 pairs bid 5
    /// with ask 6.
    /// </summary>
    private TicksSourceData CombineQuotes()
    {
        // The sum of both lengths is the most rows the merge can produce, since each row uses up
        // at least one tick.
        var combinedData = new TicksSourceData(_bids.Length + _asks.Length);
        var i = 0;
        var j = 0;

        while (i < _bids.Length || j < _asks.Length)
        {
            if (i < _bids.Length && (j == _asks.Length || _bids[i].DateTime < _asks[j].DateTime))
            {
                // Since quotes can be not present by some periods 
                // for example: bids [1,3,5]; asks[3,6], where value is date time 
                // in this case we should to insert 5 bid in one pair with 3 ask
                if (j == 0)
                {
                    i++;

                    continue;
                }

                var bid = _bids[i];
                combinedData.Add(bid.DateTime, (double)bid.Tick, (double)_asks[j - 1].Tick, true, false);
                i++;
            }

            if (j < _asks.Length && (i == _bids.Length || _asks[j].DateTime < _bids[i].DateTime))
            {
                // Since quotes can be not present by some periods 
                // for example: bids [3,6]; asks[1,3,5], where value is date time 
                // in this case we should to insert 5 ask in one pair with 3 bid
                if (i == 0)
                {
                    j++;

                    continue;
                }

                var ask = _asks[j];
                combinedData.Add(ask.DateTime, (double)_bids[i - 1].Tick, (double)ask.Tick, false, true);
                j++;
            }

            // Ticks with equal times form one row with both flags set, and both indices advance.
            if (i < _bids.Length && j < _asks.Length && _bids[i].DateTime == _asks[j].DateTime)
            {
                var bid = _bids[i];
                var ask = _asks[j];
                combinedData.Add(bid.DateTime, (double)bid.Tick, (double)ask.Tick, true, true);
                j++;
                i++;
            }
        }

        // Freeze is called after the last row is added.
        combinedData.Freeze();

        return combinedData;
    }

    private void OnBidLoaded(IHistoricalTicksProvider provider, ITickData[] ticks, DateTime a)
    {
        _bids = ticks;
        TryCombineQuotes();
    }

    private void OnAskLoaded(IHistoricalTicksProvider provider, ITickData[] ticks, DateTime a)
    {
        _asks = ticks;
        TryCombineQuotes();
    }


    protected override void Cleanup()
    {
        base.Cleanup();

        _bidProvider.Loaded -= OnBidLoaded;
        _bidProvider.StopLoading();

        _askProvider.Loaded -= OnAskLoaded;
        _askProvider.StopLoading();
    }
}
