using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// The two anchor points of a drawing such as a trend line or a rectangle.
/// </summary>
public class Drawing2PointsJson
{
	[JsonPropertyName("pointA")]
	public DrawingPointJson? PointA { get; set; }

	[JsonPropertyName("pointB")]
	public DrawingPointJson? PointB { get; set; }
}
