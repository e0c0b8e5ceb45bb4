/*
 * Passes Source.Get to SeriesMath.SimpleAverage as the reader and keeps no state of its own
 * between bars.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Mean of the last Periods values of Source.
    /// </summary>
    [Indicator("Simple Moving Average", ShortName = "SMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class SimpleMovingAverageIndicator : Indicator, SimpleMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            // For example, the values 2, 4 and 6 with Periods 3 give 4.
            Result[index] = SeriesMath.SimpleAverage(Source.Get, index, Periods);
        }
    }
}
