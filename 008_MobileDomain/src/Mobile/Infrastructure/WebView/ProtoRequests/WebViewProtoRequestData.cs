/*
 * Carries one web view request as three JSON string fields whose names are fixed by the
 * attributes; fields absent from the JSON keep their empty-string defaults rather than null.
 */
using System.Text.Json.Serialization;

namespace Mobile.Infrastructure.WebView.ProtoRequests;

public class WebViewProtoRequestData
{
    [JsonPropertyName("clientMsgId")]
    public string ClientMsgId { get; set; } = string.Empty;

    [JsonPropertyName("payload")]
    public string Payload { get; set; } = string.Empty;

    [JsonPropertyName("protoRequestName")]
    public string ProtoRequestName { get; set; } = string.Empty;
}
