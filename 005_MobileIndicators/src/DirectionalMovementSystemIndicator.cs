/*
 * For each bar, computes the true range and the upward and downward moves against the previous
 * bar. Each of these is smoothed in its own list, giving DI+, DI- and DX, and DX is smoothed again
 * into ADX. Every list holds one smoothed value per bar, and each step reads the entry at index -
 * 1, so bars must be calculated in rising order starting at 0.
 */
using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Wilder's directional movement over Periods bars: DI+ and DI- are the smoothed upward and downward moves as a percentage of the smoothed true range, ADX the smoothed 100 x |DI+ - DI-| / (DI+ + DI-). Smoothing is Wilder's (1 / Periods per bar).
    /// </summary>
    [Indicator("Directional Movement System", ShortName = "DMS", IsOverlay = false, Group = IndicatorGroupType.Trend)]
    public class DirectionalMovementSystemIndicator : Indicator, DirectionalMovementSystem
    {
        [Parameter(DefaultValue = 14, MinValue = 1)]
        public int Periods { get; set; }

        [Output("ADX")]
        public DataSeries ADX { get; set; }

        [Output("DI+")]
        public DataSeries DIPlus { get; set; }

        [Output("DI-")]
        public DataSeries DIMinus { get; set; }

        /// <summary>
        /// These lists keep the smoothed history per bar. The NaN stored at index 0 marks that
        /// there is no previous value yet.
        /// </summary>
        private readonly List<double> _trueRange = new List<double>();
        private readonly List<double> _plusMove = new List<double>();
        private readonly List<double> _minusMove = new List<double>();
        private readonly List<double> _directionalIndex = new List<double>();

        public override void Calculate(int index)
        {
            // Bar 0 has no previous bar to compare with, so every output is NaN. Those NaN values
            // make Smooth at index 1 start from the raw value.
            if (index == 0)
            {
                _trueRange.Set(index, double.NaN);
                _plusMove.Set(index, double.NaN);
                _minusMove.Set(index, double.NaN);
                _directionalIndex.Set(index, double.NaN);
                ADX[index] = double.NaN;
                DIPlus[index] = double.NaN;
                DIMinus[index] = double.NaN;
                return;
            }

            var high = MarketSeries.High[index];
            var low = MarketSeries.Low[index];
            var previousClose = MarketSeries.Close[index - 1];
            var upMove = high - MarketSeries.High[index - 1];
            var downMove = MarketSeries.Low[index - 1] - low;
            // Only the larger move counts, and only when it is positive. An up move of 3 against a
            // down move of 1 gives +DM 3 and -DM 0; equal moves give 0 for both.
            var plusDm = upMove > downMove && upMove > 0 ? upMove : 0;
            var minusDm = downMove > upMove && downMove > 0 ? downMove : 0;
            // The true range stretches to the previous close to cover gaps. High 105, low 100 and
            // a previous close of 98 give 105 - 98 = 7.
            var trueRange = Math.Max(high, previousClose) - Math.Min(low, previousClose);

            var smoothedTrueRange = Smooth(_trueRange, index, trueRange);
            var smoothedPlus = Smooth(_plusMove, index, plusDm);
            var smoothedMinus = Smooth(_minusMove, index, minusDm);

            // A smoothed true range of zero would divide by zero, so both DI values become 0
            // instead.
            var diPlus = smoothedTrueRange == 0 ? 0 : 100 * smoothedPlus / smoothedTrueRange;
            var diMinus = smoothedTrueRange == 0 ? 0 : 100 * smoothedMinus / smoothedTrueRange;
            var diSum = diPlus + diMinus;
            // For example, DI+ 30 and DI- 10 give 100 × 20 / 40 = 50.
            var dx = diSum == 0 ? 0 : 100 * Math.Abs(diPlus - diMinus) / diSum;

            DIPlus[index] = diPlus;
            DIMinus[index] = diMinus;
            ADX[index] = Smooth(_directionalIndex, index, dx);
        }

        /// <summary>
        /// Moves the previous smoothed value 1 / Periods of the way toward the new value. With a
        /// previous value of 10, a new value of 16 and Periods 14, the result is 10 + 6 / 14 ≈
        /// 10.43. A NaN previous value passes the new value through unchanged.
        /// </summary>
        private double Smooth(List<double> smoothed, int index, double value)
        {
            var previous = smoothed.Get(index - 1);
            var result = double.IsNaN(previous) ? value : previous + (value - previous) / Periods;
            smoothed.Set(index, result);
            return result;
        }
    }
}
