/*
 * Chart display switches stored as JSON. Each C# property is bound to its key by JsonPropertyName,
 * and a key missing from the JSON leaves that switch false.
 */
using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

public class ChartOptionsJson
{
	/// <summary>
	/// The JSON key comes from this attribute and not from the property name, so renaming a
	/// property keeps stored data readable.
	/// </summary>
	[JsonPropertyName("showAsk")]
	public bool ShowAsk { get; set; }

	[JsonPropertyName("showBid")]
	public bool ShowBid { get; set; }

	[JsonPropertyName("showGrid")]
	public bool ShowGrid { get; set; }

	[JsonPropertyName("showPeriodSeparators")]
	public bool ShowPeriodSeparators { get; set; }

	[JsonPropertyName("showVolume")]
	public bool ShowVolume { get; set; }

	[JsonPropertyName("showTargets")]
	public bool ShowTargets { get; set; }

	[JsonPropertyName("showPositions")]
	public bool ShowPositions { get; set; }

	[JsonPropertyName("showOrders")]
	public bool ShowOrders { get; set; }

	[JsonPropertyName("showIndicatorTitles")]
	public bool ShowIndicatorTitles { get; set; }

	[JsonPropertyName("showPriceAlerts")]
	public bool ShowPriceAlerts { get; set; }
}
