/*
 * Reads the high and low of the same bar and keeps no state, so each bar's value is independent.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Range of each bar: High - Low.
    /// </summary>
    [Indicator("High Minus Low", ShortName = "HML", IsOverlay = false, Group = IndicatorGroupType.Volatility)]
    public class HighMinusLowIndicator : Indicator, HighMinusLow
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            // For example, high 1.2050 and low 1.2010 give 0.0040.
            Result[index] = MarketSeries.High[index] - MarketSeries.Low[index];
        }
    }
}
