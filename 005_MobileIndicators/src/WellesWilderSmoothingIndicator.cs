using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Starts at the first value of Source; each next value moves the average by 1 / Periods of the difference.
    /// </summary>
    [Indicator("Welles Wilder Smoothing", ShortName = "WWS", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class WellesWilderSmoothingIndicator : Indicator, WellesWilderSmoothing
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
            Result[index] = double.IsNaN(previous) ? value : previous + (value - previous) / Periods;
        }
    }
}
