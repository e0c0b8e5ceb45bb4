using System.Text.Json;
using System.Text.Json.Serialization;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// A whole chart as stored in its JSON file and shared with the web chart: settings, options,
/// panels, indicators and drawings. Sections that are missing stay null until filled.
/// </summary>
public class ChartJson
{
	[JsonPropertyName("generalSettings")]
	public GeneralSettingsJson? GeneralSettings { get; set; }

	[JsonPropertyName("chartOptions")]
	public ChartOptionsJson? ChartOptions { get; set; }

	[JsonPropertyName("chartPanels")]
	public List<ChartPanelJson>? ChartPanels { get; set; }

	[JsonPropertyName("indicators")]
	public List<IndicatorJson>? Indicators { get; set; }

	[JsonPropertyName("drawings")]
	[JsonConverter(typeof(DrawingJsonConverter))]
	public List<DrawingBaseJson>? Drawings { get; set; }

	/// <summary>
	/// Kept as received; the app does not read it.
	/// </summary>
	[JsonPropertyName("collection")]
	public JsonElement? Collection { get; set; }

	[JsonPropertyName("chartColors")]
	public JsonElement? ChartColors { get; set; }

	[JsonPropertyName("cBots")]
	public List<JsonElement>? CBots { get; set; }
}
