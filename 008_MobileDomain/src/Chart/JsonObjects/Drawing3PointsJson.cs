using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// The three anchor points of a drawing such as a pitchfork, a triangle or a Fibonacci expansion.
/// </summary>
public class Drawing3PointsJson : Drawing2PointsJson
{
	[JsonPropertyName("pointC")]
	public DrawingPointJson? PointC { get; set; }
}
