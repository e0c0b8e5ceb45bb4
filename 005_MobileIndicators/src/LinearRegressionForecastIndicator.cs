/*
 * Fits a least squares line to the last Periods values of Source through SeriesMath and reads that
 * line at the newest bar.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Value of the least squares line through the last Periods values at the current bar.
    /// </summary>
    [Indicator("Linear Regression Forecast", ShortName = "LRF", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class LinearRegressionForecastIndicator : Indicator, LinearRegressionForecast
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
            // Periods - 1 is the newest bar's position in the window. With intercept 10, slope 0.5
            // and Periods 14, the result is 10 + 0.5 × 13 = 16.5.
            Result[index] = intercept + slope * (Periods - 1);
        }
    }
}
