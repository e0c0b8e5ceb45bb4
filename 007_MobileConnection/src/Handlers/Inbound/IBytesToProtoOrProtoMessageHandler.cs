/*
 * Marker for the inbound bytes-decoding handler; it adds nothing to IInboundHandler.
 */
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    public interface IBytesToProtoOrProtoMessageHandler : IInboundHandler
    {
    }
}
