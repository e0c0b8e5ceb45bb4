using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Parameters of an equidistant channel: a trend line plus the price distance of its parallel line.
/// </summary>
public class EquidistantChannelDrawingParametersJson : CommonTrendLineParametersJson
{
	[JsonPropertyName("distance")]
	public decimal Distance { get; set; }
}
