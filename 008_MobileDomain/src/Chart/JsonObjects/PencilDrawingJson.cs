using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A free-hand line through any number of points. The app does not draw these; they are read and
/// written back so charts made by other clients keep them.
/// </summary>
public abstract class PencilDrawingJson : DrawingBaseJson<CommonLineDrawingParametersJson>
{
	[JsonPropertyName("points")]
	public List<DrawingPointJson>? Points { get; set; }
}
