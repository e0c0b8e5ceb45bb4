using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A horizontal line is anchored by a price only.
/// </summary>
public class HorizontalLinePointJson
{
	[JsonPropertyName("price")]
	public decimal? Price { get; set; }
}
