/*
 * Marker over IInboundHandler for the read-loop handler; it declares no members.
 */
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.InboundAndOutbound.ReadLoop
{
    public interface IReadLoopInboundHandler : IInboundHandler
    {
    }
}
