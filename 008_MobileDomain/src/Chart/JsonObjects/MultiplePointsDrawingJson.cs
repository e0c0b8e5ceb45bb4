using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A drawing anchored by a fixed set of points (two or three).
/// </summary>
public abstract class MultiplePointsDrawingJson<TParametersJson, TPointsJson> : DrawingBaseJson<TParametersJson>
	where TParametersJson : class
{
	[JsonPropertyName("points")]
	public TPointsJson Points { get; set; }
}
