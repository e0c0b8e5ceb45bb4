/*
 * Holds chart bars column by column: six parallel lists keep open time, open, high, low, close and
 * tick volume, each index naming one bar and Count read from the open-time list. Instances built
 * from bars or arrays start read-only, while the capacity constructors start writable until
 * Freeze, which is one-way; Clear and InsertRange refuse to run on read-only data. Lookups by time
 * binary-search the open-time list, so bars must stay in ascending open-time order. The
 * IChartSourceData members cast their argument to this class and forward to the public overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartSource;

/// <summary>
/// Non-thread-safe source of the chart
/// </summary>
[Serializable]
public partial class TrendBarsSourceData: IChartSourceData
{
    private readonly List<double> _close;
    private readonly List<double> _high;
    private readonly List<double> _low;
    private readonly List<double> _open;
    private readonly List<DateTimeKey> _openTime;
    private readonly List<double> _volume;

    /// <summary>
    /// Set by construction or Freeze and never cleared here; Clear and InsertRange throw
    /// InvalidOperationException while it is true.
    /// </summary>
    private bool _isReadOnly;

    /// <summary>
    /// Shared zero-capacity instance that is read-only, so Clear or InsertRange on it throw.
    /// </summary>
    public static readonly TrendBarsSourceData Empty = new (0, true);
        
    private TrendBarsSourceData(int capacity, bool isReadOnly)
    {
        _isReadOnly = isReadOnly;
        _openTime = new List<DateTimeKey>(capacity);
        _open = new List<double>(capacity);
        _high = new List<double>(capacity);
        _low = new List<double>(capacity);
        _close = new List<double>(capacity);
        _volume = new List<double>(capacity);
    }

    /// <summary>
    /// Copies each bar into the columns in list order, converting TickVolume to double; the result
    /// is read-only.
    /// </summary>
    public TrendBarsSourceData(IList<TrendBar> trendBars): this(trendBars.Count, true)
    {
        foreach (TrendBar trendBar in trendBars)
        {
            _openTime.Add(trendBar.OpenDateTime);
            _open.Add(trendBar.Open);
            _high.Add(trendBar.High);
            _low.Add(trendBar.Low);
            _close.Add(trendBar.Close);
            _volume.Add((double)trendBar.TickVolume);
        }
    }

    public TrendBarsSourceData(DateTimeKey[] openTime, double[] open, double[] high, double[] low, double[] close, double[] volume)
        :this(openTime.Length, true)
    {
        _openTime.AddRange(openTime);
        _open.AddRange(open);
        _high.AddRange(high);
        _low.AddRange(low);
        _close.AddRange(close);
        _volume.AddRange(volume);
    }

    /// <summary>
    /// Writable instance with room reserved for expectedCandleCount bars in each column; the
    /// parameterless constructor reserves 1000.
    /// </summary>
    public TrendBarsSourceData(int expectedCandleCount)
        : this(expectedCandleCount, false)
    {
    }

    public TrendBarsSourceData() : this(1000, false)
    {
    }

    public IList<DateTimeKey> OpenTime => _openTime;

    public IList<double> Open => _open;

    public IList<double> High => _high;

    public IList<double> Low => _low;

    public IList<double> Close => _close;

    public IList<double> Volume => _volume;

    /// <summary>
    /// Empties every column and trims capacity to release the backing arrays; only writable data
    /// may be cleared.
    /// </summary>
    public void Clear()
    {
        if (_isReadOnly)
            throw new InvalidOperationException();

        _openTime.Clear();
        _open.Clear();
        _high.Clear();
        _low.Clear();
        _close.Clear();
        _volume.Clear();

        _openTime.TrimExcess();
        _open.TrimExcess();
        _high.TrimExcess();
        _low.TrimExcess();
        _close.TrimExcess();
        _volume.TrimExcess();
    }

    private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(TrendBarsSourceData));
    
    /// <summary>
    /// Because of the cast, passing any other IChartSourceData implementation throws
    /// InvalidCastException.
    /// </summary>
    int IChartSourceData.AddRange(IChartSourceData anotherData) => AddRange((TrendBarsSourceData) anotherData);
    
    int IChartSourceData.InsertRange(IChartSourceData anotherData) => InsertRange((TrendBarsSourceData) anotherData);

    IChartSourceData IChartSourceData.Clone()
    {
        // Writable copy sized to Count, filled from this instance and then frozen, so the clone is
        // read-only.
        var clone = new TrendBarsSourceData(Count);
        clone.AddRange(this);
        clone.Freeze();

        return clone;
    }

    IChartSourceData IChartSourceData.GetRange(int index, int count) => GetRange(index, count);

    int IChartSourceData.GetIndexByOpenTime(in DateTimeKey openTime, bool estimate) => GetIndexByOpenTime(in openTime, estimate);

    public DateTimeKey GetOpenTimeByIndex(int index)
    {
        // Out-of-range indexes raise InvalidOperationException rather than the list's own
        // exception.
        if(index >= Count || index < 0)
            throw new InvalidOperationException();

        return _openTime[index];
    }

    public int GetIndexByOpenTime(in DateTimeKey openTime, bool estimate)
    {
        // Relies on ascending open times; a miss yields the bitwise complement of the insertion
        // point.
        var index = _openTime.BinarySearch(openTime);

        // With estimate, a miss falls back to the last bar opening before openTime: for times 10,
        // 20, 30 and a search for 25, BinarySearch gives ~2, so index becomes 1; a search for 5
        // gives ~0, so index becomes -1.
        if (index < 0 & estimate)
            index = ~index - 1;

        // A miss without estimate, or a time before the first bar, returns -1.
        return index < 0 ? -1 : index;
    }

    public string GetLastDataForLog()
    {
        // Empty data logs a fixed marker instead of indexing into empty lists.
        if (Count == 0)
            return "<EMPTY>";
        
        return $"{_openTime[^1]}, o: {_open[^1]}, h: {_high[^1]}, l: {_low[^1]}, c: {_close[^1]}, v: {_volume[^1]}";
    }
    
    public int Count => OpenTime.Count;

    public void Freeze() => _isReadOnly = true;

    public void Add(TrendBar trendBar)
    {
        var openTime = trendBar.OpenDateTime;
        Add(openTime, trendBar.Open, trendBar.High, trendBar.Low, trendBar.Close, (double)trendBar.TickVolume);
    }
    
    /// <summary>
    /// Prepends another instance's bars ahead of the existing ones, so they must be older to keep
    /// the order GetIndexByOpenTime searches; returns how many bars were added, or 0 for empty
    /// input without touching this data.
    /// </summary>
    public int InsertRange(TrendBarsSourceData anotherData)
    {
        if (_isReadOnly)
            throw new InvalidOperationException();

        if (anotherData.Count == 0)
            return 0;

        _openTime.InsertRange(0, anotherData.OpenTime);
        _open.InsertRange(0, anotherData.Open);
        _high.InsertRange(0, anotherData.High);
        _low.InsertRange(0, anotherData.Low);
        _close.InsertRange(0, anotherData.Close);
        _volume.InsertRange(0, anotherData.Volume);

        return anotherData.Count;
    }
    
    public TrendBarsSourceData GetRange(int index, int count)
    {
        // Only the upper end of the range is checked here; the slice comes back as a new read-only
        // instance built from GetArray of each column.
        if (index + count > Count)
            throw new InvalidOperationException();

        return new TrendBarsSourceData(_openTime.GetArray(index, count), 
                                       _open.GetArray(index, count), 
                                       _high.GetArray(index, count), 
                                       _low.GetArray(index, count), 
                                       _close.GetArray(index, count), 
                                       _volume.GetArray(index, count));
    }
    
    /// <summary>
    /// Reports the open time of the newest bar, or false with a default key when there are no bars.
    /// </summary>
    private bool TryGetLastOpenTime(out DateTimeKey dateTimeKey)
    {
        dateTimeKey = default;

        if (Count <= 0) 
            return false;
        
        dateTimeKey = _openTime[Count - 1];

        return true;
    }
}
