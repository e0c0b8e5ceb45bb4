using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;
using Mobile.Indicators.Interfaces;
using Mobile.Indicators.Internals;

namespace Mobile.Indicators
{
    /// <summary>
    /// Range of a bar including the gap from the previous close: max(High, previous Close) - min(Low, previous Close); the first bar has no previous close and gives High - Low.
    /// </summary>
    [Indicator("True Range", ShortName = "TR", IsOverlay = false, Group = IndicatorGroupType.Volatility)]
    public class TrueRangeIndicator : Indicator, TrueRange
    {
        [Output("Main")]
        public DataSeries Result { get; set; }

        public override void Calculate(int index)
        {
            var high = MarketSeries.High[index];
            var low = MarketSeries.Low[index];
            if (index == 0)
            {
                Result[index] = high - low;
                return;
            }

            var previousClose = MarketSeries.Close[index - 1];
            Result[index] = Math.Max(high, previousClose) - Math.Min(low, previousClose);
        }
    }
}
