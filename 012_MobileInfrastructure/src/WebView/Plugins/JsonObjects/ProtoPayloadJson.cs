/*
 * JSON shape with an unsigned payload type, a required payload that may be any JSON value, and a
 * required client message id, each mapped to the key named in its attribute.
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.WebView.Plugins.JsonObjects;

public class ProtoPayloadJson
{
    [JsonPropertyName("payloadType")]
    public uint PayloadType { get; init; }

    [JsonPropertyName("payload")]
    public required object Payload { get; init; }

    [JsonPropertyName("clientMsgId")]
    public required string ClientMessageId { get; init; }
}
