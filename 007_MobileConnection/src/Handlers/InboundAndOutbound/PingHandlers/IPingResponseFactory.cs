using System;

namespace Mobile.Connection.Handlers.InboundAndOutbound.PingHandlers
{
    /// <summary>
    /// Turns a measured ping round trip into the responses raised for it.
    /// </summary>
    public interface IPingResponseFactory
    {
        object[] CreateResponse(TimeSpan pingTime);
    }
}
