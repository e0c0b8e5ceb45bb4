using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Simple average over (Periods + 1) / 2 bars (rounded down) of the simple average over (Periods + 2) / 2 bars: the window spans Periods bars and weighs its middle most.
    /// </summary>
    [Indicator("Triangular Moving Average", ShortName = "TMA", IsOverlay = true, Group = IndicatorGroupType.Trend)]
    public class TriangularMovingAverageIndicator : Indicator, TriangularMovingAverage
    {
        [Parameter]
        public DataSeries Source { get; set; }

        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        private readonly List<double> _inner = new List<double>();

        public override void Calculate(int index)
        {
            var innerPeriods = (Periods + 2) / 2;
            var outerPeriods = Periods + 1 - innerPeriods;
            _inner.Set(index, SeriesMath.SimpleAverage(Source.Get, index, innerPeriods));
            Result[index] = SeriesMath.SimpleAverage(_inner.Get, index, outerPeriods);
        }
    }
}
