using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Starts at the first value of Source; each next value moves the average by 2 / (Periods + 1) of the difference.
    /// </summary>
    [Indicator("Exponential Moving Average", ShortName = "EMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class ExponentialMovingAverageIndicator : Indicator, ExponentialMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            var value = Source.Get(index);
            var previous = Result.Get(index - 1);
            var k = 2.0 / (Periods + 1);
            Result[index] = double.IsNaN(previous) ? value : previous + k * (value - previous);
        }
    }
}
