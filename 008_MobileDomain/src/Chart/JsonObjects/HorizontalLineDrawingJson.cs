using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A horizontal line at one price.
/// </summary>
public class HorizontalLineDrawingJson : DrawingBaseJson<CommonLineDrawingParametersJson>
{
	[JsonPropertyName("point")]
	public HorizontalLinePointJson? Point { get; set; }
}
