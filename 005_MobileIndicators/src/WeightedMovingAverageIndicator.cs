using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Average of the last Periods values weighted Periods for the newest down to 1 for the oldest.
    /// </summary>
    [Indicator("Weighted Moving Average", ShortName = "WMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class WeightedMovingAverageIndicator : Indicator, WeightedMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            Result[index] = SeriesMath.WeightedAverage(Source.Get, index, Periods);
        }
    }
}
