/*
 * JSON shape matching ProtoPayloadJson except that the payload type is signed and the payload is
 * not marked required, so deserialization accepts messages without a "payload" key.
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.WebView.Plugins.JsonObjects;

public class PublicMessageJson
{
    [JsonPropertyName("payloadType")]
    public int PayloadType { get; init; }

    [JsonPropertyName("payload")]
    public object PayloadJson { get; init; }

    [JsonPropertyName("clientMsgId")]
    public required string ClientMessageId { get; init; }
}
