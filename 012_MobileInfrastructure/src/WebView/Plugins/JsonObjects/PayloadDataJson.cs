/*
 * Serialization shape for a JSON object whose single required string property is named "data".
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.WebView.Plugins.JsonObjects;

public class PayloadDataJson
{
    [JsonPropertyName("data")]
    public required string Data { get; init; }
}
