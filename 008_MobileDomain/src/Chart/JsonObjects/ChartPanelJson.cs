using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A panel of the chart: the main price panel or a panel of its own for an indicator.
/// </summary>
public class ChartPanelJson
{
	[JsonPropertyName("panelId")]
	public string? PanelId { get; set; }

	[JsonPropertyName("order")]
	public int? Order { get; set; }

	[JsonPropertyName("isMainChartPanel")]
	public bool? IsMainChartPanel { get; set; }

	[JsonPropertyName("mobile")]
	public ChartPanelMobileJson? Mobile { get; set; }
}
