using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// Layout of a panel on the phone.
/// </summary>
public class ChartPanelMobileJson
{
	[JsonPropertyName("size")]
	public decimal? Size { get; set; }

	[JsonPropertyName("isPinned")]
	public bool? IsPinned { get; set; }
}
