/*
 * Maps each spark chart period to the bar time frame and the number of bars used to draw it; both
 * methods cover the same three periods and throw on any other value.
 */
using Mobile.Domain.TrendBars;
using Mobile.ViewModels.Settings;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.Watchlist.Chart
{
    public static class SparkChartPeriodExtensions
    {
        /// <summary>
        /// Any period not listed, including an undefined value cast to the enum, reaches the
        /// default branch and throws, so a new period needs a case here and in GetPointsCount.
        /// </summary>
        public static TimeFrame GetTimeFrame(this SparkChartPeriod sparkChartPeriod)
        {
            switch (sparkChartPeriod)
            {
                case SparkChartPeriod.Hour:
                    return TimeFrame.Minute;

                case SparkChartPeriod.Day:
                    return TimeFrame.Minute30;

                case SparkChartPeriod.Week:
                    return TimeFrame.Hour3;

                default:
                    throw new ArgumentOutOfRangeException(nameof(sparkChartPeriod), sparkChartPeriod, null);
            }
        }

        /// <summary>
        /// Pairs with GetTimeFrame: 60 Minute bars for Hour, 48 Minute30 bars for Day and 56 Hour3
        /// bars for Week. Read as bar lengths, each pair spans its period, e.g. 56 × 3 h = 168 h.
        /// </summary>
        public static int GetPointsCount(this SparkChartPeriod sparkChartPeriod)
        {
            switch (sparkChartPeriod)
            {
                case SparkChartPeriod.Hour:
                    return 60;

                case SparkChartPeriod.Day:
                    return 48;

                case SparkChartPeriod.Week:
                    return 56;

                default:
                    throw new ArgumentOutOfRangeException(nameof(sparkChartPeriod), sparkChartPeriod, null);
            }
        }
    }
}
