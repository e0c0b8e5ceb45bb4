using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A point-anchored drawing that also draws a list of levels (Fibonacci tools, pitchforks).
/// </summary>
public class MultiplePointsDrawingWithLevelsJson<TParametersJson, TPointsJson>
	: MultiplePointsDrawingJson<TParametersJson, TPointsJson>
	where TParametersJson : class
{
	[JsonPropertyName("levels")]
	public List<DrawingLevelJson>? Levels { get; set; }
}
