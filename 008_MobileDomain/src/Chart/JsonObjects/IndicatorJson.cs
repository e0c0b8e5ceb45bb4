using System.Text.Json.Serialization;
using Mobile.Domain.Chart.JsonConverters;

namespace Mobile.Domain.Chart.JsonObjects;

public class IndicatorJson
{
	[JsonPropertyName("typeName")]
	public string? TypeName { get; set; }

	[JsonPropertyName("typeId")]
	public string? TypeId { get; set; }

	[JsonPropertyName("data")]
	public IndicatorDataJson? Data { get; set; }

	/// <summary>
	/// Line styles keyed by the line's JSON name.
	/// </summary>
	[JsonPropertyName("lines")]
	[JsonConverter(typeof(IndicatorLinesJsonConverter))]
	public Dictionary<string, IndicatorLineJson>? Lines { get; set; }

	/// <summary>
	/// Parameter values keyed by the parameter's JSON name.
	/// </summary>
	[JsonPropertyName("parameters")]
	[JsonConverter(typeof(IndicatorParametersJsonConverter))]
	public Dictionary<string, object?>? Parameters { get; set; }
}
