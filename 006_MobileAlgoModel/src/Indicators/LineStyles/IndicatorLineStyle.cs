/*
 * Holds one indicator line's style (its line metadata, colour, dash and width) as an immutable
 * value, and converts it into the chart's LineParameters.
 */
using Core.Tools.System;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Chart;

namespace Mobile.AlgoModel.Indicators.LineStyles
{
    public class IndicatorLineStyle : IIndicatorLineStyle
    {
        public IndicatorLineStyle(LineMetadata metadata, Argb argb, int lineDash, int lineWidth)
        {
            Metadata = metadata;
            Argb = argb;
            LineDash = lineDash;
            LineWidth = lineWidth;
        }

        public LineMetadata Metadata { get; }

        public Argb Argb { get; }

        public int LineDash { get; }

        public int LineWidth { get; }
    }
    
    public static class IndicatorLineStyleExtensions
    {
        public static LineParameters ToLineParameters(this IIndicatorLineStyle indicatorLineStyle)
        {
            // LineParameters takes width before dash, the reverse of the IndicatorLineStyle
            // constructor; the last argument is always 100.
            return new LineParameters(indicatorLineStyle.Argb, indicatorLineStyle.LineWidth, indicatorLineStyle.LineDash, 100);
        }
    }
}
