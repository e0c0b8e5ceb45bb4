/*
 * Builds outgoing plugin messages keyed by an outer id: register and confirm events, responses,
 * server events and errors that wrap a proto payload, and an internal URL reply.
 * CreateProtoPayload wraps a response with its numeric type and inner id.
 */
using Mobile.Infrastructure.WebView.Plugins.JsonObjects;

namespace Mobile.Infrastructure.WebView.Plugins
{
    public interface IPluginMessageFactory
    {
        PublicMessageJson CreateRegisterEvent(string outerId);
        PublicMessageJson CreateConfirmEvent(string outerId);

        PublicMessageJson CreateResponse(string outerId, object protoPayload);
        PublicMessageJson CreateServerEvent(string outerId, object protoPayload);
        PublicMessageJson CreateError(string outerId, object protoPayload);

        PayloadDataJson CreateProtoPayload(uint payloadType, object response, string innerId);
        PublicMessageJson CreateOpenInternalUrlResponse(string outerId);
    }
}
