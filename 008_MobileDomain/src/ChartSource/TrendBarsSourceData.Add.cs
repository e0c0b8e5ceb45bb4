using System;
using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartSource;

public partial class TrendBarsSourceData
{
    /// <summary>
    /// Same as Add(TrendBar), for callers that pass the bar with the in modifier.
    /// </summary>
    public void Add(in TrendBar trendBar)
    {
        TrendBar bar = trendBar;
        Add(bar);
    }

    /// <summary>
    /// Same as Add with the open time passed by reference, as the aggregators keep it in a field.
    /// </summary>
    public void Add(ref DateTimeKey openTime, double open, double high, double low, double close, double volume)
    {
        Add(openTime, open, high, low, close, volume);
    }

    /// <summary>
    /// Appends a bar, or replaces the last bar when it has the same open time. A bar older than the
    /// last one is ignored, so OpenTime stays sorted.
    /// </summary>
    public void Add(DateTimeKey openTime, double open, double high, double low, double close, double volume)
    {
        if (_isReadOnly)
            throw new InvalidOperationException();

        if (TryGetLastOpenTime(out var lastOpenTime))
        {
            var comparison = openTime.CompareTo(lastOpenTime);
            if (comparison < 0)
            {
                _logger.Info($"Ignored bar {openTime} older than the last bar {lastOpenTime}");
                return;
            }

            if (comparison == 0)
            {
                var last = Count - 1;
                _open[last] = open;
                _high[last] = high;
                _low[last] = low;
                _close[last] = close;
                _volume[last] = volume;
                return;
            }
        }

        _openTime.Add(openTime);
        _open.Add(open);
        _high.Add(high);
        _low.Add(low);
        _close.Add(close);
        _volume.Add(volume);
    }

    /// <summary>
    /// Adds the bars of anotherData in order through Add and returns how many were appended or
    /// replaced the last bar.
    /// </summary>
    public int AddRange(TrendBarsSourceData anotherData)
    {
        if (_isReadOnly)
            throw new InvalidOperationException();

        var changed = 0;
        for (var i = 0; i < anotherData.Count; i++)
        {
            var countBefore = Count;
            var hadLast = TryGetLastOpenTime(out var lastBefore);
            var openTime = anotherData._openTime[i];
            if (hadLast && openTime.CompareTo(lastBefore) < 0)
                continue;

            Add(openTime, anotherData._open[i], anotherData._high[i], anotherData._low[i], anotherData._close[i], anotherData._volume[i]);
            if (Count > countBefore || (hadLast && openTime.CompareTo(lastBefore) == 0))
                changed++;
        }

        return changed;
    }
}
