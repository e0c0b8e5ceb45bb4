/*
 * Turns a sequence of bid quotes into fixed-height renko bricks. The state is a one-brick band
 * from _previousLowPrice to _previousHighPrice. A bid outside the band emits every whole brick
 * between the band edge and the bid, then shifts the band to the last brick. Completed bricks
 * build up until Flush copies them out, optionally adding the live bar, and clears them. Without
 * an initial quote, no quote ever has an effect.
 */
using System;
using Mobile.Domain.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RenkoBars;

public class RenkoBarAggregator : IRenkoBarAggregator
{
    /// <summary>
    /// This is both the most bricks one quote may produce and the starting capacity of the
    /// collected buffer.
    /// </summary>
    private const int BarCountPerQuoteLimit = 1000;
    private readonly TrendBarsSourceData _collectedData;
    private readonly DigitsInfo _digitsInfo;
    private readonly decimal _height;
    private decimal _liveClose;
    private bool _liveIsNewBar;
    private decimal _liveOpen;
    private DateTime _liveOpenTime;
    private int _liveVolume;
    private decimal _previousHighPrice;
    private decimal _previousLowPrice;

    public RenkoBarAggregator(ISymbol symbolModel, RenkoFramePeriod renkoFramePeriod, ChartQuote? initialQuote)
    {
        // An initial quote must carry a bid, because the band is built from it.
        if (initialQuote != null && !initialQuote.Value.Bid.HasValue)
        {
            throw new InvalidOperationException();
        }

        _digitsInfo = symbolModel.DigitsInfo;
        _height = renkoFramePeriod.ToPriceHeight(symbolModel);
        _liveVolume = 1;

        if (initialQuote != null)
        {
            _previousLowPrice = _digitsInfo.RoundPrice((decimal)initialQuote.Value.Bid!.Value);
            // For example, a start bid of 1.2000 with a height of 0.0010 gives a band from 1.2000
            // to 1.2010.
            _previousHighPrice = _previousLowPrice + _height;
            _liveOpenTime = initialQuote.Value.Time;
        }
        else
        {
            _previousLowPrice = default;
            _previousHighPrice = default;
            _liveOpenTime = DateTime.MinValue;
        }

        _collectedData = new TrendBarsSourceData(BarCountPerQuoteLimit);
    }

    public void Apply(ChartQuote chartQuote)
    {
        _liveIsNewBar = false;

        // Nothing but an initial quote or a new brick sets the open time. With no seed, every
        // quote returns here.
        if (_liveOpenTime == DateTime.MinValue)
        {
            return;
        }

        // A quote not later than the live bar's open time is shifted to 1 ms after it, so a new
        // bar's time always moves forward.
        if (_liveOpenTime >= chartQuote.Time)
        {
            chartQuote = new ChartQuote(_liveOpenTime.AddMilliseconds(1), chartQuote.Bid, chartQuote.Ask,
                chartQuote.IsTrustedServerTime);
        }

        if (!chartQuote.Bid.HasValue)
        {
            _liveIsNewBar = false;
            return;
        }

        var bid = _digitsInfo.RoundPrice((decimal)chartQuote.Bid.Value);
        _liveOpen = bid;
        _liveClose = bid;

        //check overflow
        checked
        {
            // Checked arithmetic throws OverflowException once the volume passes int.MaxValue.
            _liveVolume++;
        }

        var barCount = 0;

        //price is more than high

        if (bid > _previousHighPrice)
        {
            // Example: with a band of 1.2000 to 1.2010, a height of 0.0010 and a bid of 1.2035,
            // bricks 1.2010→1.2020 and 1.2020→1.2030 are built, then 1.2040 is above the bid and
            // stops the loop. The new band is 1.2020 to 1.2030, and the live open becomes 1.2030.
            barCount = CollectBars(ref _previousHighPrice, _height, tp => tp <= bid);

            _previousLowPrice = _previousHighPrice - _height;

            if (bid > _previousHighPrice)
            {
                _liveOpen = _previousHighPrice;
            }
        }

        //price is less than low
        else if (bid < _previousLowPrice)
        {
            // A downward brick needs the bid strictly below its close, while an upward brick also
            // accepts equality. With a low of 1.2000, a bid of exactly 1.1990 builds nothing.
            barCount = CollectBars(ref _previousLowPrice, -_height, tp => tp > bid);

            _previousHighPrice = _previousLowPrice + _height;

            if (bid < _previousLowPrice)
            {
                _liveOpen = _previousLowPrice;
            }
        }

        // The limit is checked after collecting. The history promise turns this exception into a
        // failed result.
        if (barCount > BarCountPerQuoteLimit)
        {
            throw new OverflowException("Too many bars generated for one quote.");
        }

        // A new brick starts a fresh live bar at this quote's time with volume 1.
        if (barCount > 0)
        {
            _liveIsNewBar = true;
            _liveOpenTime = chartQuote.Time;
            _liveVolume = 1;
        }
    }

    public IAggregateResult Flush(bool withLive)
    {
        TrendBarsSourceData resultData;

        //check overflow
        checked
        {
            // One extra slot is left for the optional live bar; checked arithmetic guards the
            // count + 1.
            resultData = new TrendBarsSourceData(_collectedData.Count + 1);
        }

        resultData.AddRange(_collectedData);

        if (withLive && _liveOpenTime > DateTime.MinValue)
        {
            var barTime = new DateTimeKey(_liveOpenTime, 0);
            resultData.Add(ref barTime, (double)_liveOpen, (double)Math.Max(_liveOpen, _liveClose),
                (double)Math.Min(_liveOpen, _liveClose), (double)_liveClose, _liveVolume);
        }

        // Clearing after the copy means each completed brick is returned by exactly one Flush.
        _collectedData.Clear();

        resultData.Freeze();
        // The new-bar flag is true only when the live bar was included and the last Apply produced
        // a brick.
        return new AggregateResult(resultData, (withLive && _liveIsNewBar));
    }

    public ChartQuote GetLiveQuote()
    {
        // The live quote reports the open time of the live bar with the current band low as its
        // bid, and is not marked as trusted server time.
        return new ChartQuote(_liveOpenTime, (double)_previousLowPrice, null, false);
    }

    /// <summary>
    /// This moves basePrice by ref one step at a time while canBuild accepts the next close, and
    /// returns the number of bricks built. The count is put into each DateTimeKey, so bricks
    /// sharing one open time still get distinct keys.
    /// </summary>
    private int CollectBars(ref decimal basePrice, decimal heightWithDirection, Func<decimal, bool> canBuild)
    {
        var count = 0;

        var to = basePrice + heightWithDirection;

        while (canBuild(to))
        {
            var barTime = new DateTimeKey(_liveOpenTime, count);
            _collectedData.Add(ref barTime,
                (double)basePrice,
                (double)Math.Max(basePrice, to),
                (double)Math.Min(basePrice, to),
                (double)to,
                _liveVolume);

            basePrice = to;
            to += heightWithDirection;

            checked
            {
                count++;
            }
        }

        return count;
    }
}
