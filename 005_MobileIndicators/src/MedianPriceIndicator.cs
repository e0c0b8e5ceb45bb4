/*
 * Averages the high and low of the same bar and keeps no state between bars.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Middle of each bar: (High + Low) / 2.
    /// </summary>
    [Indicator("Median Price", ShortName = "MP", IsOverlay = true, Group = IndicatorGroupType.Other)]
    public class MedianPriceIndicator : Indicator, MedianPrice
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            // For example, high 10 and low 8 give 9.
            Result[index] = (MarketSeries.High[index] + MarketSeries.Low[index]) / 2;
        }
    }
}
