/*
 * Builds range bars from incoming quotes on top of a live bar, where each bar may span at most a
 * fixed price height taken from the range period and the symbol. When a bid moves past that span,
 * measured from the live low or high, the live bar is closed at the crossed edge and a new bar
 * opens at the bid. Apply updates this state for each quote and queues the finished bars. Flush
 * returns the queued bars plus the current live bar and empties the queue.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Domain.Extensions;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.Infrastructure.Server.ChartSource.RangeBars
{
    public class RangeBarAggregator : IRangeBarAggregator
    {
        private readonly DigitsInfo _digitsInfo;
        private readonly decimal _height;

        private readonly TrendBarsSourceData _collectedData;

        private decimal _liveClose;
        private decimal _liveHigh;
        private bool _liveIsNewBar;
        private decimal _liveLow;
        private decimal _liveOpen;
        private DateTimeKey _liveOpenTime;
        private long _liveVolume;

        public RangeBarAggregator(ISymbol symbolModel, RangeFramePeriod rangeFramePeriod, TrendBar liveTrendBar)
        {
            _digitsInfo = symbolModel.DigitsInfo;
            _height = rangeFramePeriod.ToPriceHeight(symbolModel);

            // Without an initial live bar the open time stays at MinValue, and Apply then ignores
            // every quote.
            if (liveTrendBar == null)
            {
                _liveOpenTime = DateTimeKey.MinValue;
                _liveOpen = 0;
                _liveHigh = 0;
                _liveLow = 0;
                _liveClose = 0;
                _liveVolume = 0;
            }
            else
            {
                _liveOpenTime = liveTrendBar.OpenDateTime;
                _liveOpen = _digitsInfo.RoundPrice((decimal)liveTrendBar.Open);
                _liveHigh = _digitsInfo.RoundPrice((decimal)liveTrendBar.High);
                _liveLow = _digitsInfo.RoundPrice((decimal)liveTrendBar.Low);
                _liveClose = _digitsInfo.RoundPrice((decimal)liveTrendBar.Close);
                _liveVolume = liveTrendBar.TickVolume;
            }

            _collectedData = new TrendBarsSourceData(10);
        }

        public void Apply(ChartQuote chartQuote)
        {
            _liveIsNewBar = false;
            if (_liveOpenTime == DateTimeKey.MinValue)
            {
                return;
            }
            // A quote at or before the live open time is moved to one millisecond after it, so a
            // new bar never opens before the bar it follows.
            if (_liveOpenTime.DateTime >= chartQuote.Time)
            {
                chartQuote = new ChartQuote(_liveOpenTime.DateTime.AddMilliseconds(1), chartQuote.Bid, chartQuote.Ask, chartQuote.IsTrustedServerTime);
            }

            if (chartQuote.Bid == null)
            {
                _liveIsNewBar = false;
                return;
            }

            var bid = _digitsInfo.RoundPrice((decimal)chartQuote.Bid);

            // Example: low 1.1000, high 1.1003 and height 0.0005 give a lowEdge of 1.1005 and a
            // highEdge of 1.0998.
            var lowEdge = _liveLow + _height;
            var highEdge = _liveHigh - _height;

            _liveVolume++;

            // The closed bar ends exactly at the crossed edge, not at the bid, and it counts this
            // quote in its volume; the new bar starts with a volume of 1.
            if (bid > lowEdge || bid < highEdge)
            {
                if (bid > lowEdge)
                {
                    _collectedData.Add(ref _liveOpenTime, (double)_liveOpen, (double)lowEdge, (double)_liveLow, (double)lowEdge, _liveVolume);
                }
                else
                {
                    _collectedData.Add(ref _liveOpenTime, (double)_liveOpen, (double)_liveHigh, (double)highEdge, (double)highEdge, _liveVolume);
                }

                _liveOpenTime = chartQuote.Time.ToDateTimeWithZeroOffset();
                _liveOpen = bid;
                _liveHigh = bid;
                _liveLow = bid;
                _liveClose = bid;
                _liveVolume = 1;

                _liveIsNewBar = true;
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
            }
        }

        public IAggregateResult Flush()
        {
            var trendBarsSourceData = new TrendBarsSourceData(_collectedData.Count + 1);
            trendBarsSourceData.AddRange(_collectedData);
            // Only a live bar with a real open time is appended; the returned copy is frozen while
            // the queue is cleared.
            if (_liveOpenTime.DateTime > DateTime.MinValue)
            {
                trendBarsSourceData.Add(ref _liveOpenTime, (double)_liveOpen, (double)_liveHigh, (double)_liveLow, (double)_liveClose, _liveVolume);
            }
            _collectedData.Clear();

            trendBarsSourceData.Freeze();

            // The new-bar flag reflects only the last Apply call.
            return new AggregateResult(trendBarsSourceData, _liveIsNewBar);
        }
    }
}
