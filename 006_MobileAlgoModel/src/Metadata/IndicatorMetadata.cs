using System;
using System.Collections.Generic;
using Mobile.Indicators.Attributes;

namespace Mobile.AlgoModel.Metadata;

/// <summary>
/// Describes an indicator type: its names, inputs and output lines, and how it is drawn.
/// </summary>
public class IndicatorMetadata : IIndicatorMetadata
{
    public string Name { get; init; }
    public IEnumerable<ParameterMetadata> Parameters { get; init; } = Array.Empty<ParameterMetadata>();
    public Type Type { get; init; }
    public Guid TypeGuid { get; init; }
    public IEnumerable<LineMetadata> Lines { get; init; } = Array.Empty<LineMetadata>();
    public int? ScalePrecision { get; init; }
    public bool IsOverlay { get; init; }
    public string ShortName { get; init; }
    public bool IsPercentage { get; init; }
    public IndicatorGroupType Group { get; init; } = IndicatorGroupType.Other;

    /// <summary>
    /// When the indicator was last added to a chart, as the recently-used list records it; 0 when
    /// it never was.
    /// </summary>
    public long LastAccessTimestamp { get; set; }

    /// <summary>
    /// Every parameter's default value, keyed by its JSON name as indicator settings store it.
    /// </summary>
    public IEnumerable<KeyValuePair<string, object>> GetDefaultParameterValues() =>
        Parameters.Select(parameter => new KeyValuePair<string, object>(parameter.JsonPropertyName, parameter.DefaultValue));

    public override string ToString()
    {
        return $"{Name} ({TypeGuid})";
    }
}
