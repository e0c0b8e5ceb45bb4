/*
 * Initialize builds a moving average of Source with the same Periods and MAType. Calculate sums
 * each window value's squared distance from that bar's average, divides by Periods and takes the
 * square root.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Root mean square distance of the last Periods values from their moving average of type MAType.
    /// </summary>
    [Indicator("Standard Deviation", ShortName = "SD", IsOverlay = false, Group = IndicatorGroupType.Volatility)]
    public class StandardDeviationIndicator : Indicator, StandardDeviation
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Parameter(DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        private MovingAverage _movingAverage;

        protected override void Initialize()
        {
            _movingAverage = Indicators.MovingAverage(Source, Periods, MAType);
        }

        public override void Calculate(int index)
        {
            // Until Periods values exist the result is NaN. With Periods 14, indices 0 to 12 are
            // NaN.
            if (index - Periods + 1 < 0)
            {
                Result[index] = double.NaN;
                return;
            }

            var average = _movingAverage.Result[index];
            var sum = 0.0;
            // The loop runs from index - Periods + 1 to index inclusive, which is exactly Periods
            // values.
            for (var i = index - Periods + 1; i <= index; i++)
            {
                var difference = Source[i] - average;
                sum += difference * difference;
            }

            // The sum is divided by Periods, not Periods - 1. The values 2, 4 and 6 around an
            // average of 4 give √(8 / 3) ≈ 1.63.
            Result[index] = Math.Sqrt(sum / Periods);
        }
    }
}
