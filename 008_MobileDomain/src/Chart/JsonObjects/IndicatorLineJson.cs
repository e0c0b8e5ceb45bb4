/*
 * The style of one indicator line: the colour passes through ArgbJsonConverter, the stroke is
 * stored by enum member name, and the width is optional.
 */
using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

public class IndicatorLineJson
{
	[JsonPropertyName("visible")]
	public bool Visible { get; set; }

	[JsonPropertyName("color")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? Color { get; set; }

	[JsonPropertyName("width")]
	public int? Width { get; set; }

	[JsonPropertyName("stroke")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public StrokeType Stroke { get; set; }
}
