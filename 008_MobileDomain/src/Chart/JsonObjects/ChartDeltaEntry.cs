using System.Text.Json.Serialization;

namespace Mobile.Domain.Chart.JsonObjects;

/// <summary>
/// One change of a chart sent to the chart server: what changed and the changed part.
/// </summary>
public class ChartDeltaEntry
{
	public ChartDeltaEntry(ChartDeltaEntryType type, object data)
	{
		Type = type;
		Data = data;
	}

	[JsonPropertyName("type")]
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public ChartDeltaEntryType Type { get; }

	[JsonPropertyName("data")]
	public object Data { get; }
}
