using System.Text.Json.Serialization;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// An anchor point of a drawing: a time and a price, either of which may be unset yet.
/// </summary>
public class DrawingPointJson
{
	[JsonPropertyName("name")]
	[JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
	public string? Name { get; set; }

	[JsonPropertyName("date")]
	[JsonConverter(typeof(DateTimeJsonConverter))]
	public DateTime? Date { get; set; }

	[JsonPropertyName("price")]
	public decimal? Price { get; set; }
}
