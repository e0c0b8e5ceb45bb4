/*
 * Marker over IOutboundHandler for turning proto objects into proto messages; it adds no members.
 */
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Outbound
{
    public interface IProtoToProtoMessageHandler : IOutboundHandler
    {
    }
}
