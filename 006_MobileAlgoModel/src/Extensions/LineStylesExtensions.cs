using System;
using System.Linq;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Metadata;

namespace Mobile.AlgoModel.Extensions;

public static class LineStylesExtensions
{
    /// <summary>
    /// The line drawn for a data series of <paramref name="lineType"/>. Lines carry their type, so
    /// a line of that type is taken first; otherwise the line at the position the type has among
    /// the indicator's lines in <paramref name="indicatorMetadata"/>.
    /// </summary>
    public static UIThreadLine GetLineByLineType(this IUIThreadReadOnlyLineStyles lines, string lineType, IIndicatorMetadata indicatorMetadata)
    {
        var line = lines.FirstOrDefault(l => l.Type == lineType);
        if (line != null)
        {
            return line;
        }

        var index = indicatorMetadata.Lines.Select(l => l.Type).ToList().IndexOf(lineType);
        if (index >= 0 && index < lines.Count)
        {
            return lines[index];
        }

        throw new ArgumentException($"Indicator {indicatorMetadata.Name} has no line of type {lineType}", nameof(lineType));
    }
}
