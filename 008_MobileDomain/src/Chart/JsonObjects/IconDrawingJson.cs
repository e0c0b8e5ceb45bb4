using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A marker icon (arrow, circle, star, …) placed at one point. The app does not draw these; they
/// are read and written back so charts made by other clients keep them.
/// </summary>
public abstract class IconDrawingJson : DrawingBaseJson<FillableDrawingParametersJson>
{
	[JsonPropertyName("point")]
	public DrawingPointJson? Point { get; set; }
}
