using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A vertical line at one time.
/// </summary>
public class VerticalLineDrawingJson : DrawingBaseJson<CommonLineDrawingParametersJson>
{
	[JsonPropertyName("point")]
	public VerticalLinePointJson? Point { get; set; }
}
