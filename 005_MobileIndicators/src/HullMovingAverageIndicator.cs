/*
 * Takes two weighted averages of Source at the index and stores 2 × half - full in _raw. It then
 * takes a weighted average of _raw over about √Periods bars. That last average reads earlier
 * entries of _raw, so bars must be calculated in rising order.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Hull average: weighted average over the square root of Periods of 2 x WMA(Periods / 2) - WMA(Periods).
    /// </summary>
    [Indicator("Hull Moving Average", ShortName = "HMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class HullMovingAverageIndicator : Indicator, HullMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        private readonly List<double> _raw = new List<double>();

        public override void Calculate(int index)
        {
            // Integer division makes Periods / 2 equal 0 when Periods is 1, so Max keeps the
            // window at least 1.
            var half = SeriesMath.WeightedAverage(Source.Get, index, Math.Max(1, Periods / 2));
            var full = SeriesMath.WeightedAverage(Source.Get, index, Periods);
            _raw.Set(index, 2 * half - full);
            // Periods 14 gives √14 ≈ 3.74, which rounds to 4; Periods 1 gives 1.
            var smoothingPeriods = Math.Max(1, (int)Math.Round(Math.Sqrt(Periods)));
            Result[index] = SeriesMath.WeightedAverage(_raw.Get, index, smoothingPeriods);
        }
    }
}
