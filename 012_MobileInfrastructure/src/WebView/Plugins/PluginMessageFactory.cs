/*
 * Builds the JSON envelope objects that the plugin dispatcher sends to web-view bridges. Each
 * envelope method sets a public payload type and the outer client message id, sometimes with a
 * payload object attached. CreateProtoPayload serializes a server response with its proto payload
 * type and inner id into a string, and the dispatcher nests that result inside a CreateResponse
 * envelope. Only CreateProtoPayload uses the injected serializer.
 */
using Core.Container;
using Mobile.Domain.JsonSerialization;
using Mobile.Infrastructure.WebView.Plugins.JsonObjects;

namespace Mobile.Infrastructure.WebView.Plugins;

[Export(typeof(IPluginMessageFactory))]
public class PluginMessageFactory : IPluginMessageFactory
{
    private readonly IJsonSerializationService _jsonSerializationService;

    public PluginMessageFactory(IJsonSerializationService jsonSerializationService)
    {
        _jsonSerializationService = jsonSerializationService;
    }

    /// <summary>
    /// Carries no payload. The dispatcher uses it with a fresh id to open the handshake with a
    /// bridge.
    /// </summary>
    public PublicMessageJson CreateRegisterEvent(string outerId)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.RegisterEvent,
            ClientMessageId = outerId
        };
    }

    /// <summary>
    /// Sent in answer to a plugin's RegisterEvent and carries the same outer id.
    /// </summary>
    public PublicMessageJson CreateConfirmEvent(string outerId)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.ConfirmEvent,
            ClientMessageId = outerId
        };
    }

    public PublicMessageJson CreateResponse(string outerId, object protoPayload)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.SendServerDataResp,
            ClientMessageId = outerId,
            PayloadJson = protoPayload
        };
    }

    public PublicMessageJson CreateServerEvent(string outerId, object protoPayload)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.ExternalEvent,
            ClientMessageId = outerId,
            PayloadJson = protoPayload
        };
    }

    /// <summary>
    /// The payload is stored as given. The dispatcher passes plain error text here.
    /// </summary>
    public PublicMessageJson CreateError(string outerId, object protoPayload)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.Error,
            ClientMessageId = outerId,
            PayloadJson = protoPayload
        };
    }

    /// <summary>
    /// The inner message becomes a string in Data. When the whole envelope is serialized later,
    /// that inner JSON appears as an escaped string value, not as a nested object.
    /// </summary>
    public PayloadDataJson CreateProtoPayload(uint payloadType, object response, string innerId)
    {
        var protoPayload = new ProtoPayloadJson
        {
            PayloadType = payloadType,
            ClientMessageId = innerId,
            Payload = response
        };

        var data = _jsonSerializationService.Serialize(protoPayload);

        return new PayloadDataJson
        {
            Data = data
        };
    }

    /// <summary>
    /// Success reply to an internal-URL request, with no payload.
    /// </summary>
    public PublicMessageJson CreateOpenInternalUrlResponse(string outerId)
    {
        return new PublicMessageJson
        {
            PayloadType = (int)PublicMessagePayloadType.OpenInternalUrlResp,
            ClientMessageId = outerId
        };
    }
}
