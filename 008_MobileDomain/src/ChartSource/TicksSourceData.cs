/*
 * Stores ticks as five parallel lists, where entry i of each list describes the same tick. Count
 * reads only the time list, so every change must touch all five. Ticks are appended with Add or
 * TryAdd, prepended with InsertRange, and copied out with Clone or GetRange. Lookups use binary
 * search, so times must stay in ascending order.
 */
using Core.Tools.Extensions;
using Mobile.Domain.Extensions;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartSource;

[Serializable]
public partial class TicksSourceData : IChartSourceData
{
    /// <summary>
    /// Shared empty, read-only instance. Clear and InsertRange on it throw.
    /// </summary>
    public static readonly TicksSourceData Empty = new TicksSourceData(0, true);
    private readonly List<double> _ask;
    private readonly List<double> _bid;
    private readonly List<bool> _isRealAsk;
    private readonly List<bool> _isRealBid;
    private readonly List<DateTimeKey> _openTime;

    private bool _isReadOnly;

    private TicksSourceData(int capacity, bool isReadOnly)
    {
        _isReadOnly = isReadOnly;
        _openTime = new List<DateTimeKey>(capacity);
        _bid = new List<double>(capacity);
        _ask = new List<double>(capacity);
        _isRealBid = new List<bool>(capacity);
        _isRealAsk = new List<bool>(capacity);
    }

    public TicksSourceData(int capacity) : this(capacity, false)
    {
    }

    public TicksSourceData() : this(1000, false)
    {
    }

    /// <summary>
    /// Builds a read-only instance. Capacity comes from openTime, and each list takes its whole
    /// array, so the arrays must share one length.
    /// </summary>
    public TicksSourceData(
        DateTimeKey[] openTime,
        double[] bid,
        double[] ask,
        bool[] isRealBid,
        bool[] isRealAsk) : this(openTime.Length, true)
    {
        _openTime.AddRange(openTime);
        _bid.AddRange(bid);
        _ask.AddRange(ask);
        _isRealBid.AddRange(isRealBid);
        _isRealAsk.AddRange(isRealAsk);
    }

    public IList<DateTimeKey> OpenTime => _openTime;

    public IList<double> Bid => _bid;

    public IList<double> Ask => _ask;

    public IList<bool> IsRealBid => _isRealBid;

    public IList<bool> IsRealAsk => _isRealAsk;

    public void Clear()
    {
        if (_isReadOnly)
        {
            throw new InvalidOperationException();
        }

        _openTime.Clear();
        _bid.Clear();
        _ask.Clear();
        _isRealBid.Clear();
        _isRealAsk.Clear();

        // TrimExcess also releases the capacity the lists had grown to.
        _openTime.TrimExcess();
        _bid.TrimExcess();
        _ask.TrimExcess();
        _isRealBid.TrimExcess();
        _isRealAsk.TrimExcess();
    }

    /// <summary>
    /// Accepts only TicksSourceData; the cast throws InvalidCastException for any other
    /// IChartSourceData.
    /// </summary>
    int IChartSourceData.AddRange(IChartSourceData anotherData)
    {
        return AddRange((TicksSourceData)anotherData);
    }

    int IChartSourceData.InsertRange(IChartSourceData anotherData)
    {
        return InsertRange((TicksSourceData)anotherData);
    }

    /// <summary>
    /// Copies every entry into a new instance sized to Count, then freezes the copy.
    /// </summary>
    public IChartSourceData Clone()
    {
        TicksSourceData cloned = new TicksSourceData(Count);
        cloned.AddRange(this);
        cloned.Freeze();

        return cloned;
    }

    IChartSourceData IChartSourceData.GetRange(int index, int count)
    {
        return GetRange(index, count);
    }

    public DateTimeKey GetOpenTimeByIndex(int index)
    {
        if (index < 0 || index >= Count)
        {
            throw new InvalidOperationException();
        }

        return _openTime[index];
    }

    /// <summary>
    /// A miss returns the complement of the insertion point. With estimate, stepping back one picks
    /// the last earlier tick. Example: for times 10, 20, 30, a search for 25 gives ~2, so index 1
    /// (time 20). A search for 5 gives ~0, so the result is -1.
    /// </summary>
    public int GetIndexByOpenTime(in DateTimeKey openTime, bool estimate)
    {
        int index = _openTime.BinarySearch(openTime);
        if (index < 0 && estimate)
        {
            index = (~index) - 1;
        }

        if (index < 0)
        {
            return -1;
        }

        return index;
    }

    public string GetLastDataForLog()
    {
        if (Count == 0)
        {
            return "<EMPTY>";
        }

        return $"{_openTime[^1]}, {_ask[^1]}, {_bid[^1]}";
    }

    public int Count => OpenTime.Count;

    public void Freeze()
    {
        _isReadOnly = true;
    }

    int IChartSourceData.GetIndexByOpenTime(in DateTimeKey openTime, bool estimate)
    {
        return GetIndexByOpenTime(in openTime, estimate);
    }

    public TicksSourceData GetRange(int index, int count)
    {
        // Only the upper bound is checked. The slice comes back as a new read-only instance.
        if (index + count > Count)
        {
            throw new InvalidOperationException();
        }

        return new TicksSourceData(
            _openTime.GetArray(index, count),
            _bid.GetArray(index, count),
            _ask.GetArray(index, count),
            _isRealBid.GetArray(index, count),
            _isRealAsk.GetArray(index, count));
    }

    /// <summary>
    /// Appends only if at least one tick exists and the quote is strictly later than the last.
    /// Otherwise it returns false. A missing side repeats the previous price, flagged not real.
    /// Example: with a last bid of 1.10, a quote with only ask 1.12 stores bid 1.10 (not real) and
    /// ask 1.12 (real).
    /// </summary>
    public bool TryAdd(ChartQuote chartQuote)
    {
        if (Count == 0)
        {
            return false;
        }

        if (chartQuote.Time <= _openTime[^1].DateTime)
        {
            return false;
        }

        Add(
            chartQuote.Time,
            chartQuote.Bid ?? _bid[^1],
            chartQuote.Ask ?? _ask[^1],
            chartQuote.Bid != null,
            chartQuote.Ask != null);

        return true;
    }

    public void Add(DateTime openTime, double bid, double ask, bool isRealBid, bool isRealAsk)
    {
        _openTime.Add(openTime.ToDateTimeWithZeroOffset());
        _bid.Add(bid);
        _ask.Add(ask);
        _isRealBid.Add(isRealBid);
        _isRealAsk.Add(isRealAsk);
    }

    public int InsertRange(TicksSourceData anotherData)
    {
        // The read-only check comes first, so a frozen instance throws even for empty input.
        if (_isReadOnly)
        {
            throw new InvalidOperationException();
        }

        if (anotherData.Count == 0)
        {
            return 0;
        }

        // Puts anotherData's entries before the existing ticks.
        _openTime.InsertRange(0, anotherData.OpenTime);
        _bid.InsertRange(0, anotherData.Bid);
        _ask.InsertRange(0, anotherData.Ask);
        _isRealBid.InsertRange(0, anotherData.IsRealBid);
        _isRealAsk.InsertRange(0, anotherData.IsRealAsk);

        return anotherData.Count;
    }
}
