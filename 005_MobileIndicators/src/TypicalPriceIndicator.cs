/*
 * Averages the high, low and close of one bar and keeps no state between bars.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// (High + Low + Close) / 3 of each bar.
    /// </summary>
    [Indicator("Typical Price", ShortName = "TP", IsOverlay = true, Group = IndicatorGroupType.Other)]
    public class TypicalPriceIndicator : Indicator, TypicalPrice
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            // For example, high 12, low 9 and close 9 give 30 / 3 = 10.
            Result[index] = (MarketSeries.High[index] + MarketSeries.Low[index] + MarketSeries.Close[index]) / 3;
        }
    }
}
