using System.Text.Json;
using System.Text.Json.Serialization;
using Mobile.Domain.Drawings;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// One drawing of a chart as stored in the chart JSON. typeName tells the reader which concrete
/// drawing class to build (see DrawingJsonConverter), so every drawing carries it.
/// </summary>
public abstract class DrawingBaseJson
{
	[JsonPropertyName("typeName")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public DrawingType TypeName { get; set; }

	[JsonPropertyName("data")]
	public DrawingDataJson? Data { get; set; }

	/// <summary>
	/// Properties this app does not model (written by other chart clients) are kept here, so a
	/// drawing read and saved again loses nothing.
	/// </summary>
	[JsonExtensionData]
	public Dictionary<string, JsonElement>? ExtensionData { get; set; }
}

/// <summary>
/// A drawing with a parameters block of its own type.
/// </summary>
public abstract class DrawingBaseJson<TParametersJson> : DrawingBaseJson
	where TParametersJson : class
{
	[JsonPropertyName("parameters")]
	public TParametersJson? Parameters { get; set; }
}
