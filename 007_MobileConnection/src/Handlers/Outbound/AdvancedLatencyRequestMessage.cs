/*
 * Outbound pipeline message carrying a host and port for a latency request.
 */
using Mobile.Connection.Connection.Channel;

namespace Mobile.Connection.Handlers.Outbound
{
    public record AdvancedLatencyRequestMessage(string Host, int Port) : IOutboundPipelineMessage;
}
