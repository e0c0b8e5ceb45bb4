using System.Text.Json.Serialization;
using Core.Tools.System;
using Mobile.Domain.Chart.JsonConverters;
using Mobile.Domain.Drawings.Magnet;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of a text label: its box size in dp, the text and font, and the border, text and
/// background colours (each alpha holds that colour's opacity).
/// </summary>
public class TextDrawingParametersJson
{
	[JsonPropertyName("width")]
	public decimal? Width { get; set; }

	[JsonPropertyName("height")]
	public decimal? Height { get; set; }

	[JsonPropertyName("text")]
	public string? Text { get; set; }

	[JsonPropertyName("bold")]
	public bool Bold { get; set; }

	[JsonPropertyName("italic")]
	public bool Italic { get; set; }

	[JsonPropertyName("fontSize")]
	public int FontSize { get; set; }

	[JsonPropertyName("lineColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? LineColor { get; set; }

	[JsonPropertyName("textColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? TextColor { get; set; }

	[JsonPropertyName("backgroundColor")]
	[JsonConverter(typeof(ArgbJsonConverter))]
	public Argb? BackgroundColor { get; set; }

	[JsonPropertyName("magnet")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public MagnetType? Magnet { get; set; }
}
