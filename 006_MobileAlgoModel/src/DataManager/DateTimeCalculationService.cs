/*
 * Maps between bar indexes and open times. Inside the stored range it uses the container's open
 * times, and outside it hands off to the extrapolation service, starting from the first or last
 * stored bar. A run of equal stored open times is treated as one bar spread over several indexes.
 * FindLeftIndex and FindRightIndex step over such runs, and the positions in between are
 * interpolated linearly. An empty container yields DateTime.MinValue for times and null for
 * indexes.
 */
using System;

using Mobile.Domain.TrendBars;
using Mobile.Domain.TrendBars.ExtrapolationBars;

namespace Mobile.AlgoModel.DataManager
{
    public class DateTimeCalculationService : IDateTimeCalculationService
    {
        private readonly IBarsExtrapolationService _barsExtrapolationService;
        private readonly IDateTimeKeysContainer _openTimeAdapter;

        public DateTimeCalculationService(IDateTimeKeysContainer openTimeAdapter, IBarsExtrapolationService barsExtrapolationService)
        {
            _openTimeAdapter = openTimeAdapter;
            _barsExtrapolationService = barsExtrapolationService;
        }

        /// <summary>
        /// Rounds to the left.
        /// </summary>
        public int? GetIndexByInterpolatedOpenTime(DateTime dateTimeKey)
        {
            return GetIndexByInterpolatedOpenTime(dateTimeKey, RoundedTo.Left);
        }

        public int? GetIndexByInterpolatedOpenTime(DateTime dateTime, RoundedTo roundedTo)
        {
            return GetRoundedIndexByDateTime(dateTime, roundedTo);
        }

        /// <summary>
        /// Unlike GetOpenTime, this spreads duplicate stored times evenly toward the next distinct
        /// time. With times 10:00, 10:00, 10:00, 11:00, index 2 finds left 0 and right 3, so it
        /// adds 2 × 60 / 3 = 40 minutes and returns 10:40. A distinct time has its right neighbour
        /// at left + 1, so it is returned unchanged.
        /// </summary>
        public DateTime GetInterpolatedOpenTime(int index)
        {
            var count = this._openTimeAdapter.OpenTime.Count;
            if (count == 0)
            {
                return DateTime.MinValue;
            }

            if (index == 0)
            {
                return _openTimeAdapter.GetDateTimeByIndex(0);
            }

            if (index >= 0 && index < count)
            {
                var searchBarIndex = FindLeftIndex(index);
                var nextBarIndex = FindRightIndex(index);

                double milliseconds = nextBarIndex > searchBarIndex + 1 ? (index - searchBarIndex) * (_openTimeAdapter.GetDateTimeByIndex(nextBarIndex) - _openTimeAdapter.GetDateTimeByIndex(searchBarIndex)).TotalMilliseconds / (nextBarIndex - searchBarIndex) : 0;
                return _openTimeAdapter.GetDateTimeByIndex(searchBarIndex).AddMilliseconds(milliseconds);
            }

            // A negative index extrapolates from bar 0. An index of count or more extrapolates
            // from the last bar.
            var startBarIndex =  Math.Min(count - 1,  Math.Max(index, 0));
            var barOpenTime = _barsExtrapolationService.GetBarOpenTime(index, startBarIndex, _openTimeAdapter.GetDateTimeByIndex(startBarIndex));
            return barOpenTime;
        }

        /// <summary>
        /// Returns the stored time exactly, duplicates included, and extrapolates only outside
        /// 0..count-1.
        /// </summary>
        public DateTime GetOpenTime(int index)
        {
            var count = _openTimeAdapter.OpenTime.Count;
            if (count == 0)
            {
                return DateTime.MinValue;
            }

            if (index == 0)
            {
                return _openTimeAdapter.GetDateTimeByIndex(0);
            }

            if (index >= 0 && index < count)
            {
                var result = _openTimeAdapter.GetDateTimeByIndex(index);
                return result;
            }

            var startBarIndex = Math.Min(count - 1, Math.Max(index, 0));
            var barOpenTime = _barsExtrapolationService.GetBarOpenTime(index, startBarIndex, _openTimeAdapter.GetDateTimeByIndex(startBarIndex));
            return barOpenTime;
        }

        /// <summary>
        /// DateTime.MinValue and DateTime.MaxValue are treated as no date and give null. Dates
        /// between the first and last stored times resolve against the stored bars, and dates
        /// outside them are extrapolated from the nearest end.
        /// </summary>
        private int? GetRoundedIndexByDateTime(DateTime dateTime, RoundedTo roundedTo)
        {
            var count = _openTimeAdapter.OpenTime.Count;
            if (count == 0 || dateTime == DateTime.MinValue || dateTime == DateTime.MaxValue)
            {
                return null;
            }

            int lastIndex = count - 1;
            var minDate = _openTimeAdapter.GetDateTimeByIndex(0);
            var lastDate = _openTimeAdapter.GetDateTimeByIndex(lastIndex);
            if (minDate <= dateTime && dateTime <= lastDate)
            {
                // dateTime between bars, we must found bar
                return GetExistingIndex(dateTime, roundedTo);
            }

            int index = dateTime > lastDate ? lastIndex : 0;
            return _barsExtrapolationService.GetBarIndex(dateTime, index, _openTimeAdapter.GetDateTimeByIndex(index));
        }

        /// <summary>
        /// The binary search gives the last bar at or before dateTime. FindLeftIndex moves back to
        /// the start of its run of equal times, and FindRightIndex finds the next distinct time;
        /// the position is then interpolated across that run. With times 10:00 ×3 and 11:00, a date
        /// of 10:30 gives search 2, left 0, right 3, then 0 + 30 × 3 / 60 = 1, so Left returns 1
        /// and Right returns 2.
        /// </summary>
        private int GetExistingIndex(DateTime dateTime, RoundedTo roundedTo)
        {
            var count = _openTimeAdapter.OpenTime.Count;
            if (count == 0)
            {
                return 0;
            }

            var index = _openTimeAdapter.GetIndexByOpenTime(dateTime);
            var searchBarIndex = FindLeftIndex(index);
            var nextBarIndex = FindRightIndex(searchBarIndex);
            var searchDate = _openTimeAdapter.GetDateTimeByIndex(searchBarIndex);
            var nextDate = _openTimeAdapter.GetDateTimeByIndex(nextBarIndex);

            // try to find index between open time
            if (nextBarIndex > searchBarIndex && nextDate > searchDate)
            {
                // Integer tick division truncates, so the interpolated index rounds toward the
                // left neighbour.
                searchBarIndex += (int)(((dateTime - searchDate).Ticks * (nextBarIndex - searchBarIndex)) / (nextDate - searchDate).Ticks);
            }

            // Capped at the last index, so at the final bar Right returns the same index as Left.
            nextBarIndex = Math.Min(searchBarIndex + 1, count - 1);

            switch (roundedTo)
            {
                case RoundedTo.AutomaticWithPriorityLeft:
                    // Compared with the interpolated open times of the two neighbouring bars. A tie
                    // rounds left because the comparison is strict.
                    return dateTime - GetInterpolatedOpenTime(searchBarIndex) > GetInterpolatedOpenTime(nextBarIndex) - dateTime ? nextBarIndex : searchBarIndex;
                case RoundedTo.Left:
                    return searchBarIndex;
                case RoundedTo.Right:
                    return nextBarIndex;
                default:
                    throw new ArgumentOutOfRangeException(nameof(roundedTo));
            }
        }

        /// <summary>
        /// Returns the first index after leftIndex whose time differs from the time before it, and
        /// never more than count - 1.
        /// </summary>
        private int FindRightIndex(int leftIndex)
        {
            var result = leftIndex + 1;
            var count = _openTimeAdapter.OpenTime.Count;
            while (result < count - 1 && _openTimeAdapter.GetDateTimeByIndex(result) == _openTimeAdapter.GetDateTimeByIndex(result - 1))
            {
                result++;
            }

            result = Math.Min(result, count - 1);
            return result;
        }

        /// <summary>
        /// Walks back to the first index of a run of equal open times. A negative index, meaning a
        /// date before every stored key, becomes 0.
        /// </summary>
        private int FindLeftIndex(int leftIndex)
        {
            if (leftIndex < 0)
            {
                return 0;
            }

            while (leftIndex > 0 && _openTimeAdapter.GetDateTimeByIndex(leftIndex) == _openTimeAdapter.GetDateTimeByIndex(leftIndex - 1))
            {
                leftIndex--;
            }

            return leftIndex;
        }
    }
}
