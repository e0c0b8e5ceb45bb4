/*
 * Finds the equity points holding the lowest and highest values, where each point's range spans
 * its balance together with its min and max equity.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Copy.Equity;
using Mobile.ViewModels.Chart;

namespace Mobile.ViewModels.Extensions
{
    public static class EquityEnumerableExtensions
    {
        public static MinMax<Equity> GetMinMaxByAllValues(this IEnumerable<Equity> equities)
        {
            double minValue = double.MaxValue;
            Equity minEquity = default(Equity);
            double maxValue = double.MinValue;
            Equity maxEquity = default(Equity);

            foreach (Equity equity in equities)
            {
                double localMin = Math.Min(equity.Balance, equity.MinEquity);
                double localMax = Math.Max(equity.Balance, equity.MaxEquity);

                // The strict comparison keeps the first point on a tie for the minimum, while the
                // <= below keeps the last point on a tie for the maximum; for example, maxima of
                // 5, 7, 7 pick the third point.
                if (minValue > localMin)
                {
                    minValue = localMin;
                    minEquity = equity;
                }

                if (maxValue <= localMax)
                {
                    maxValue = localMax;
                    maxEquity = equity;
                }
            }

            // Empty input returns default Equity for both ends.
            return new MinMax<Equity>(minEquity, maxEquity);
        }
    }
}
