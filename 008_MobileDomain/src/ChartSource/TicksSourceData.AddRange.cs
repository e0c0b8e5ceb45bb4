using Mobile.Domain.TrendBars;

namespace Mobile.Domain.ChartSource;

public partial class TicksSourceData
{
    /// <summary>
    /// Appends the ticks of anotherData that are later than the last tick here, keeping OpenTime
    /// sorted, and returns how many were appended.
    /// </summary>
    public int AddRange(TicksSourceData anotherData)
    {
        if (_isReadOnly)
        {
            throw new InvalidOperationException();
        }

        var added = 0;
        for (var i = 0; i < anotherData.Count; i++)
        {
            var openTime = anotherData._openTime[i];
            if (_openTime.Count > 0 && openTime.CompareTo(_openTime[^1]) <= 0)
            {
                continue;
            }

            _openTime.Add(openTime);
            _bid.Add(anotherData._bid[i]);
            _ask.Add(anotherData._ask[i]);
            _isRealBid.Add(anotherData._isRealBid[i]);
            _isRealAsk.Add(anotherData._isRealAsk[i]);
            added++;
        }

        return added;
    }
}
