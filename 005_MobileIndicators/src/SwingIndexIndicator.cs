using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Wilder's swing index: 50 x (C - Cp + (C - O) / 2 + (Cp - Op) / 4) / R x K / T, with K the larger distance of High or Low from the previous close, R Wilder's range and T the limit move in price (Limit Move Value pips).
    /// </summary>
    [Indicator("Swing Index", ShortName = "SI", IsOverlay = false, Group = IndicatorGroupType.Oscillators)]
    public class SwingIndexIndicator : Indicator, SwingIndex
    {
        [Parameter(DefaultValue = 12, MinValue = 1)]
        public int LimitMoveValue { get; set; }

        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            if (index == 0)
            {
                Result[index] = double.NaN;
                return;
            }

            var open = MarketSeries.Open[index];
            var high = MarketSeries.High[index];
            var low = MarketSeries.Low[index];
            var close = MarketSeries.Close[index];
            var previousOpen = MarketSeries.Open[index - 1];
            var previousClose = MarketSeries.Close[index - 1];

            var a = Math.Abs(high - previousClose);
            var b = Math.Abs(low - previousClose);
            var c = Math.Abs(high - low);
            var d = Math.Abs(previousClose - previousOpen);

            double range;
            if (a >= b && a >= c)
            {
                range = a - 0.5 * b + 0.25 * d;
            }
            else if (b >= a && b >= c)
            {
                range = b - 0.5 * a + 0.25 * d;
            }
            else
            {
                range = c + 0.25 * d;
            }

            var pipSize = SymbolsProvider != null ? Symbol.PipSize : 1;
            var limitMove = LimitMoveValue * pipSize;
            if (range == 0 || limitMove == 0)
            {
                Result[index] = 0;
                return;
            }

            var k = Math.Max(a, b);
            Result[index] = 50 * (close - previousClose + 0.5 * (close - open) + 0.25 * (previousClose - previousOpen)) / range * (k / limitMove);
        }
    }
}
