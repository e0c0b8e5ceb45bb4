using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of shapes with an inside: the outline style plus a fill colour whose alpha holds
/// the fill opacity.
/// </summary>
public class FillableDrawingParametersJson : CommonLineDrawingParametersJson
{
	[JsonPropertyName("fillColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? FillColor { get; set; }
}
