using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A Fibonacci fan between two points. It keeps its price levels and its time levels as two lists.
/// </summary>
public class FibonacciFanDrawingJson : MultiplePointsDrawingJson<FibonacciDrawingParametersJson, Drawing2PointsJson>
{
	[JsonPropertyName("priceLevels")]
	public List<DrawingLevelJson>? PriceLevels { get; set; }

	[JsonPropertyName("timeLevels")]
	public List<DrawingLevelJson>? TimeLevels { get; set; }
}
