/*
 * Builds on two other indicators instead of doing its own arithmetic. Initialize creates a moving
 * average over the true range series, and Calculate copies that average's value at each index.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Moving average of type MAType over Periods bars of the true range.
    /// </summary>
    [Indicator("Average True Range", ShortName = "ATR", IsOverlay = false, Group = IndicatorGroupType.Volatility)]
    public class AverageTrueRangeIndicator : Indicator, AverageTrueRange
    {
        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Parameter(DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        private MovingAverage _movingAverage;

        protected override void Initialize()
        {
            // Periods and MAType are read only here, so changing them later does not change the
            // average that Calculate reads; Calculate depends on this field being set first.
            _movingAverage = Indicators.MovingAverage(Indicators.TrueRange().Result, Periods, MAType);
        }

        public override void Calculate(int index)
        {
            Result[index] = _movingAverage.Result[index];
        }
    }
}
