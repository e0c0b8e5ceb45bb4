/*
 * The stored placement of one indicator; a missing order stays null, and a missing visible flag
 * reads as false.
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

public class IndicatorDataJson
{
	[JsonPropertyName("indicatorId")]
	public string? IndicatorId { get; set; }

	[JsonPropertyName("panelId")]
	public string? PanelId { get; set; }

	[JsonPropertyName("order")]
	public int? Order { get; set; }

	[JsonPropertyName("visible")]
	public bool Visible { get; set; }
}
