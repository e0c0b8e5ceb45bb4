/*
 * Computes the awesome oscillator itself and stores it per bar in _awesome, then subtracts its 5
 * bar simple average. The awesome formula is repeated here rather than read from
 * OneLineAwesomeOscillatorIndicator.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Accelerator oscillator as one line: the awesome oscillator minus its 5 bar simple average.
    /// </summary>
    [Indicator("Accelerator Oscillator", ShortName = "AC", IsOverlay = false, Group = IndicatorGroupType.Invisible)]
    public class OneLineAcceleratorOscillatorIndicator : Indicator, AcceleratorOscillator
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        private readonly List<double> _awesome = new List<double>();

        public override void Calculate(int index)
        {
            // The lambda returns the median price of whichever bar index SimpleAverage asks for.
            var median = new Func<int, double>(i => (MarketSeries.High[i] + MarketSeries.Low[i]) / 2);
            _awesome.Set(index, SeriesMath.SimpleAverage(median, index, 5) - SeriesMath.SimpleAverage(median, index, 34));
            // The 5 bar average reads _awesome at the four earlier indices, so those bars must
            // already be calculated.
            Result[index] = _awesome.Get(index) - SeriesMath.SimpleAverage(_awesome.Get, index, 5);
        }
    }
}
