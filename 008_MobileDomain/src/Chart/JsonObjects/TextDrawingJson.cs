using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A text label anchored at its top left point.
/// </summary>
public class TextDrawingJson : DrawingBaseJson<TextDrawingParametersJson>
{
	[JsonPropertyName("point")]
	public DrawingPointJson? Point { get; set; }
}
