using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

public class GeneralSettingsJson
{
	[JsonPropertyName("symbolName")]
	public string? SymbolName { get; set; }

	/// <summary>
	/// One of the PeriodJson names, for example H1.
	/// </summary>
	[JsonPropertyName("period")]
	public string? Period { get; set; }

	/// <summary>
	/// Plot type name, for example CandleStick.
	/// </summary>
	[JsonPropertyName("chartType")]
	public string? ChartType { get; set; }

	[JsonPropertyName("active")]
	public bool Active { get; set; }
}
