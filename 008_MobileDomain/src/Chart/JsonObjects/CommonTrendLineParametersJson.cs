using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of trend lines, rays and arrow lines.
/// </summary>
public class CommonTrendLineParametersJson : CommonLineDrawingParametersJson
{
	/// <summary>
	/// The line is extended past its points to the chart edges.
	/// </summary>
	[JsonPropertyName("infinity")]
	public bool Infinity { get; set; }

	[JsonPropertyName("showAngle")]
	public bool ShowAngle { get; set; }
}
