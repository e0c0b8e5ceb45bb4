using System;
using System.Collections.Generic;
using Mobile.Domain.Copy.Equity;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Extensions
{
    public static class MinMaxExtensions
    {
        /// <summary>
        /// The smallest and the largest value of the sequence, or null when it is empty.
        /// </summary>
        public static MinMax<T>? GetMinMax<T>(this IEnumerable<T> values)
            where T : struct, IComparable<T>
        {
            var hasAny = false;
            T min = default;
            T max = default;

            foreach (var value in values)
            {
                if (!hasAny)
                {
                    min = value;
                    max = value;
                    hasAny = true;
                    continue;
                }

                if (value.CompareTo(min) < 0)
                    min = value;
                if (value.CompareTo(max) > 0)
                    max = value;
            }

            return hasAny ? new MinMax<T>(min, max) : null;
        }

        /// <summary>
        /// The equity axis range: from the lower of balance and minimum equity of the lowest point
        /// down to a whole unit, to the higher of balance and maximum equity of the highest point up
        /// to a whole unit. A flat range is widened by one unit so the axis has a height.
        /// </summary>
        public static MinMax<decimal>? GetRoundedEquityMinMax(this MinMax<Equity> minMax)
        {
            var low = (decimal)Math.Floor(Math.Min(minMax.Min.Balance, minMax.Min.MinEquity));
            var high = (decimal)Math.Ceiling(Math.Max(minMax.Max.Balance, minMax.Max.MaxEquity));

            if (high <= low)
                high = low + 1;

            return new MinMax<decimal>(low, high);
        }
    }
}
