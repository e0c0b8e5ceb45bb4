using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// One level of a drawing: its value (a ratio such as 0.618), whether it is shown, and its line
/// style.
/// </summary>
public class DrawingLevelJson
{
	[JsonPropertyName("value")]
	public decimal? Value { get; set; }

	[JsonPropertyName("active")]
	public bool Active { get; set; }

	[JsonPropertyName("stroke")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public StrokeType Stroke { get; set; }

	[JsonPropertyName("width")]
	public int? Width { get; set; }

	[JsonPropertyName("color")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? Color { get; set; }
}
