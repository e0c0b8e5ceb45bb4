using System.Text.Json.Serialization;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A vertical line is anchored by a time only.
/// </summary>
public class VerticalLinePointJson
{
	[JsonPropertyName("date")]
	[JsonConverter(typeof(DateTimeJsonConverter))]
	public DateTime? Date { get; set; }
}
