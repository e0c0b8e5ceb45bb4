/*
 * Converts between bar indexes and open times outside the stored bars by stepping a fixed bar
 * length from a given start bar. The bar length is the average spacing of the container's open
 * times when it holds at least three. With fewer, GetBarIndex falls back to the frame period's bar
 * count and GetBarOpenTime to one second. In GetBarOpenTime, standard and Heikin Ashi periods
 * always replace that length with their own length in minutes. Results are clamped to
 * ±2,100,000,000 for indexes and to the ExtrapolationConst limits for dates.
 */
using System;

using Core.Tools.Application.Instrumentation.Log;

using Mobile.Domain.ChartFrames;
using Mobile.Domain.TrendBars;
using Mobile.Domain.TrendBars.ExtrapolationBars;

namespace Mobile.AlgoModel.DataManager
{

    public class AverageExtrapolationBarsService : IBarsExtrapolationService
    {
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger(nameof(AverageExtrapolationBarsService));

        /// <summary>
        /// Read again on every call, so the average spacing and the frame period follow the
        /// container's current contents.
        /// </summary>
        private readonly IDateTimeKeysContainer _dateTimeKeysContainer;

        public AverageExtrapolationBarsService(IDateTimeKeysContainer dateTimeKeysContainer)
        {
            _dateTimeKeysContainer = dateTimeKeysContainer;
        }

        private ChartFramePeriod FramePeriod => _dateTimeKeysContainer.ChartFramePeriod;

        /// <summary>
        /// Adds the whole number of bar lengths between startDateUtc and searchBarDate to
        /// startBarIndex. With a 60 minute average, start index 99 at 10:00 and a search date of
        /// 13:30, the difference is 210 / 60 = 3 by integer division, giving 102. Negative
        /// differences also truncate toward zero, so -90 minutes gives -1.
        /// </summary>
        public int GetBarIndex(DateTime searchBarDate, int startBarIndex, DateTime startDateUtc)
        {
            // Dates at or past the extrapolation limits go straight to the sentinel indexes
            // without any arithmetic.
            if (searchBarDate <= ExtrapolationConst.MinBarOpenTime)
            {
                return -2100000000;
            }

            if (searchBarDate >= ExtrapolationConst.MaxBarOpenTime)
            {
                return 2100000000;
            }

            var diff = searchBarDate.Subtract(startDateUtc);
            var averageTimeDifferenceInMilliseconds = AverageTimeDifferenceInMilliseconds();
            long barIndexDifference;
            if (averageTimeDifferenceInMilliseconds != TimeSpan.Zero)
            {
                barIndexDifference = diff.Ticks / averageTimeDifferenceInMilliseconds.Ticks;
            }
            else
            {
                // This branch is reached only when fewer than three open times are stored.
                if (FramePeriod == null)
                {
                    _logger.DevError($"{nameof(GetBarIndex)} calculates incorrectly, {nameof(FramePeriod)} must be never null");
                    return -2100000000;
                }

                barIndexDifference = FramePeriod.GetBarCount(diff);
            }

            // The sum is kept in a long so it cannot wrap around before the clamping below.
            long actualBarIndex = startBarIndex + barIndexDifference;

            if (actualBarIndex >= 2100000000L)
            {
                return 2100000000;
            }

            if (actualBarIndex <= -2100000000L)
            {
                return -2100000000;
            }

            return (int)actualBarIndex;
        }

        /// <summary>
        /// Inverse of GetBarIndex: it adds (searchBarIndex - startBarIndex) bar lengths to
        /// startDateUtc. With a 60 minute standard period, start index 99 at 10:00 and search index
        /// 102, it adds 3 × 60 minutes and returns 13:00.
        /// </summary>
        public DateTime GetBarOpenTime(int searchBarIndex, int startBarIndex, DateTime startDateUtc)
        {
            var averageTimeDifferenceInMilliseconds = AverageTimeDifferenceInMilliseconds();
            long oneBarDifferenceTicks = averageTimeDifferenceInMilliseconds == TimeSpan.Zero ? TimeSpan.TicksPerSecond : averageTimeDifferenceInMilliseconds.Ticks;
            if (FramePeriod is StandardTimeFramePeriod standardTimeFramePeriod)
            {
                oneBarDifferenceTicks = standardTimeFramePeriod.Value.GetLengthInMinutes() * TimeSpan.TicksPerMinute;
            }
            if (FramePeriod is HeikinAshiTimeFramePeriod heikinAshiTimeFramePeriod)
            {
                oneBarDifferenceTicks = heikinAshiTimeFramePeriod.Value.GetLengthInMinutes() * TimeSpan.TicksPerMinute;
            }

            // Both limits are bar offsets from startDateUtc. An index beyond them returns the
            // limit date, so the addition below never produces a date past ExtrapolationConst's
            // range.
            var maxBarIndex = (ExtrapolationConst.MaxBarOpenTime - startDateUtc).Ticks / oneBarDifferenceTicks;
            var minBarIndex = (ExtrapolationConst.MinBarOpenTime - startDateUtc).Ticks / oneBarDifferenceTicks;
            if (searchBarIndex <= -2100000000 || searchBarIndex < minBarIndex + startBarIndex)
            {
                return ExtrapolationConst.MinBarOpenTime;
            }

            if (searchBarIndex >= 2100000000 || searchBarIndex > maxBarIndex + startBarIndex)
            {
                return ExtrapolationConst.MaxBarOpenTime;
            }

            var barIndexDifference = searchBarIndex - startBarIndex;
            var appendTime = TimeSpan.FromTicks(oneBarDifferenceTicks * barIndexDifference);
            var result = startDateUtc + appendTime;
            return result;
        }

        /// <summary>
        /// Returns TimeSpan.Zero when fewer than three open times are stored, which tells both
        /// callers to use their fallback length.
        /// </summary>
        private TimeSpan AverageTimeDifferenceInMilliseconds()
        {
            var barCount = _dateTimeKeysContainer.OpenTime.Count;
            if (barCount >= 3)
            {
                // Span divided by the gap count: 4 bars at minutes 0, 60, 120 and 180 give 180 / 3
                // = 60 minutes.
                var averageTimeInMillisecond = (_dateTimeKeysContainer.GetDateTimeByIndex(barCount - 1) - _dateTimeKeysContainer.GetDateTimeByIndex(0)).TotalMilliseconds / (barCount - 1);
                var result = TimeSpan.FromMilliseconds(averageTimeInMillisecond);
                return result;
            }

            return TimeSpan.Zero;
        }
    }
}
