using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Line style shared by line drawings: colour (its alpha holds the opacity), dash, width and the
/// magnet mode used while moving the points.
/// </summary>
public class CommonLineDrawingParametersJson
{
	[JsonPropertyName("color")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? Color { get; set; }

	[JsonPropertyName("stroke")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public StrokeType Stroke { get; set; }

	[JsonPropertyName("width")]
	public int? Width { get; set; }

	[JsonPropertyName("magnet")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public MagnetType? Magnet { get; set; }
}
