/*
 * Builds tick bars from bid quotes, where a bar closes once its tick count reaches the period's
 * target volume. Apply feeds one quote at a time and moves each finished bar into a buffer. Flush
 * returns the buffered bars followed by the bar still in progress, then empties the buffer. The
 * live bar's fields persist across flushes, so the same unfinished bar is emitted again, updated,
 * on the next flush. Flush also reports whether the most recent Apply started a new bar.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Domain.TickCharts;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.TickBars;

public class TickBarAggregator : ITickBarAggregator
{
    private readonly TrendBarsSourceData _collectedData;

    private readonly int _targetVolume;
    private double _liveClose;
    private double _liveHigh;
    private bool _liveIsNewBar;
    private double _liveLow;
    private double _liveOpen;
    private DateTime _liveOpenTime;
    private long _liveVolume;

    public TickBarAggregator(TickFramePeriod tickFramePeriod, TrendBar? initialLiveTickBar)
    {
        _collectedData = new TrendBarsSourceData(expectedCandleCount: 10);
        // Target volume is the number of ticks per bar for this period.
        _targetVolume = tickFramePeriod.GetTickCount();

        if (initialLiveTickBar is not null)
        {
            _liveOpenTime = initialLiveTickBar.OpenDateTime.DateTime;
            _liveOpen = initialLiveTickBar.Open;
            _liveHigh = initialLiveTickBar.High;
            _liveLow = initialLiveTickBar.Low;
            _liveClose = initialLiveTickBar.Close;
            _liveVolume = initialLiveTickBar.TickVolume;
        }
        else
        {
            // With no initial bar, the volume starts at the target so the first bid opens a new
            // bar, and MinValue marks that no real bar exists yet.
            _liveOpenTime = DateTime.MinValue;
            _liveOpen = double.NaN;
            _liveHigh = double.NaN;
            _liveLow = double.NaN;
            _liveClose = double.NaN;
            _liveVolume = _targetVolume;
        }
    }

    public bool Apply(ChartQuote chartQuote)
    {
        _liveIsNewBar = false;
        // A quote without a bid is ignored and returns false; it also clears the new-bar flag that
        // Flush reports.
        if (!chartQuote.Bid.HasValue)
        {
            return false;
        }

        var bid = chartQuote.Bid.Value;
        var quoteTime = chartQuote.Time;
        // With a target of 5, the quote that arrives after a bar holds 5 ticks closes that bar and
        // opens a new one at volume 1.
        var isNewBar = _liveVolume >= _targetVolume;

        if (isNewBar)
        {
            // This skips storing the placeholder state left when there was no initial bar.
            if (_liveOpenTime > DateTime.MinValue)
            {
                var dateTimeKey = _liveOpenTime.ToDateTimeWithZeroOffset();
                _collectedData.Add(dateTimeKey, _liveOpen, _liveHigh, _liveLow, _liveClose, _liveVolume);
            }

            _liveOpenTime = quoteTime;
            _liveOpen = bid;
            _liveHigh = bid;
            _liveLow = bid;
            _liveClose = bid;
            _liveVolume = 1;
        }
        else
        {
            if (bid > _liveHigh)
            {
                _liveHigh = bid;
            }

            if (bid < _liveLow)
            {
                _liveLow = bid;
            }

            _liveClose = bid;
            _liveVolume++;
        }

        // The flag only describes the last Apply call.
        _liveIsNewBar = isNewBar;
        return true;
    }

    public IAggregateResult Flush()
    {
        // The extra slot is for the live bar appended below.
        var result = new TrendBarsSourceData(_collectedData.Count + 1);
        result.AddRange(_collectedData);
        if (_liveOpenTime > DateTime.MinValue)
        {
            var dateTimeKey = _liveOpenTime.ToDateTimeWithZeroOffset();
            result.Add(dateTimeKey, _liveOpen, _liveHigh, _liveLow, _liveClose, _liveVolume);
        }

        // Only the finished bars are cleared; the live bar stays in place for further ticks.
        _collectedData.Clear();

        // The result is frozen before it is handed out.
        result.Freeze();
        return new AggregateResult(result, _liveIsNewBar);
    }
}
