/*
 * Converts a stored indicator line entry back into a line style by pairing it with the metadata
 * line whose JSON name matches the entry's key.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.AlgoModel.Indicators.LineStyles;
using Mobile.AlgoModel.Metadata;
using Mobile.Domain.Chart.JsonObjects;

namespace Mobile.ViewModels.Chart.Settings;

public static class IndicatorLineJsonExtensions
{
    public static IndicatorLineStyle ToIndicatorLineStyle(this KeyValuePair<string, IndicatorLineJson> lineJson, IIndicatorMetadata indicatorMetadata)
    {
        // Single throws when no metadata line has that name or when more than one does; a missing
        // width becomes 1.
        return new IndicatorLineStyle(
            indicatorMetadata.Lines.Single(l => l.JsonPropertyName == lineJson.Key),
            lineJson.Value.Color.NotNull(),
            (int)lineJson.Value.Stroke,
            lineJson.Value.Width ?? 1
        );
    }
}
