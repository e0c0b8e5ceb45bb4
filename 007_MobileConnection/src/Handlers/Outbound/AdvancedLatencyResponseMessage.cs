/*
 * Inbound pipeline message carrying a latency response body as text.
 */
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Handlers.Outbound
{
    public record AdvancedLatencyResponseMessage(string ResponseBody) : IInboundPipelineMessage;
}
