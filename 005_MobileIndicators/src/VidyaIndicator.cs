using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Variable index dynamic average: an exponential average whose weight 2 / (Periods + 1) is scaled by Sigma times the R squared of the last Periods values, so a trending source is followed faster than a ranging one.
    /// </summary>
    [Indicator("Vidya", ShortName = "VIDYA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class VidyaIndicator : Indicator, Vidya
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Parameter(DefaultValue = 0.65, MinValue = 0.1, MaxValue = 0.95, Step = 0.05)]
        public double Sigma { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            var value = Source.Get(index);
            var previous = Result.Get(index - 1);
            if (double.IsNaN(previous))
            {
                Result[index] = value;
                return;
            }

            var rSquared = SeriesMath.RSquared(Source.Get, index, Periods);
            var k = 2.0 / (Periods + 1) * Sigma * (double.IsNaN(rSquared) ? 0 : rSquared);
            Result[index] = previous + k * (value - previous);
        }
    }
}
