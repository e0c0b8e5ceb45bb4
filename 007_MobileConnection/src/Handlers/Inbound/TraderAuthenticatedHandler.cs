using Core.Protobuf.Server.Common;
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;

namespace Mobile.Connection.Handlers.Inbound
{
    /// <summary>
    /// Marks the trading session as authenticated when the trader token authentication succeeds:
    /// the response is forwarded first, then an AuthenticatedMessage follows it.
    /// </summary>
    public sealed class TraderAuthenticatedHandler : IInboundHandler
    {
        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            context.SendInboundStream(message);

            if (message is ReceivedResponseOrEventPipelineMessage { ResponseOrEvent: ProtoCSv1TraderAuthTokenRes })
            {
                context.SendInboundStream(new AuthenticatedMessage());
            }
        }
    }
}
