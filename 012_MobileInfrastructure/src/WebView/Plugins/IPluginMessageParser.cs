/*
 * Parses incoming plugin messages, reading the public payload type, client message id, URL, raw
 * payload JSON and numeric payload type, each through a Try method with an out value.
 */
namespace Mobile.Infrastructure.WebView.Plugins
{
    public enum PublicMessagePayloadType : int
    {
        RegisterEvent = 2000,
        ConfirmEvent = 2001,

        SendServerDataReq = 2100,
        SendServerDataRes = 2101,
        ServerDataEvent = 2102,
        OpenInternalUrlReq = 2103,
        OpenInternalUrlRes = 2104,

        PublicErrorRes = 2500,

        /// <summary>
        /// These aliases share values with the members above, so SendServerDataResp equals 2101 and
        /// Error equals 2500, and ToString of such a value may print either name.
        /// </summary>
        SendServerDataResp = SendServerDataRes,
        ExternalEvent = ServerDataEvent,
        OpenInternalUrlResp = OpenInternalUrlRes,
        Error = PublicErrorRes
    }

    public interface IPluginMessageParser
    {
        bool TryParsePublicPayloadType(string message, out PublicMessagePayloadType payloadType);
        bool TryParseClientMessageId(string message, out string clientMessageId);
        bool TryParseUrl(string message, out string url);
        bool TryGetPayloadJsonValue(string message, out string payloadJson);

        bool TryParsePayloadType(string message, out int payloadType);
    }
}
