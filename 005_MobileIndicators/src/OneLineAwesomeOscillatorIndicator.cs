/*
 * Result simply takes AwesomeOscillatorValue. The internal method also lets code in the same
 * assembly get the value without going through Result. Median is passed to SimpleAverage as a
 * method, which calls it for each index in the window.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Awesome oscillator as one line: 5 bar minus 34 bar simple average of the median price (High + Low) / 2.
    /// </summary>
    [Indicator("Awesome Oscillator", ShortName = "AO", IsOverlay = false, Group = IndicatorGroupType.Invisible)]
    public class OneLineAwesomeOscillatorIndicator : Indicator, AwesomeOscillator
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            Result[index] = AwesomeOscillatorValue(index);
        }

        internal double AwesomeOscillatorValue(int index)
        {
            // A 5 bar average of 1.2100 against a 34 bar average of 1.2050 gives 0.0050. The
            // result is positive while the short average is above the long one.
            return SeriesMath.SimpleAverage(Median, index, 5) - SeriesMath.SimpleAverage(Median, index, 34);
        }

        private double Median(int index)
        {
            return (MarketSeries.High[index] + MarketSeries.Low[index]) / 2;
        }
    }
}
