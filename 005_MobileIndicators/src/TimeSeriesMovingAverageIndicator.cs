/*
 * Uses the same least squares fit as the forecast indicator but reads the line one position
 * further, at x = Periods.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Least squares line through the last Periods values, projected one bar past the current one.
    /// </summary>
    [Indicator("Time Series Moving Average", ShortName = "TSMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class TimeSeriesMovingAverageIndicator : Indicator, TimeSeriesMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            var (intercept, slope) = SeriesMath.LinearRegression(Source.Get, index, Periods);
            // With intercept 10, slope 0.5 and Periods 14, the result is 10 + 0.5 × 14 = 17, which
            // is one slope step past the forecast's 16.5.
            Result[index] = intercept + slope * Periods;
        }
    }
}
