/*
 * Drives the read loop: each connect, handled chunk of bytes or non-fatal read error triggers the
 * next StartReadMessage outbound. Raw bytes are not forwarded inbound here. Instead a
 * ReceivedBytesHandledMessage acknowledging them is sent outbound before the next read starts,
 * while all other messages continue inbound.
 */
using Mobile.Connection.Connection.Channel;
using Mobile.Connection.Connection.Channel.Messages;
using Mobile.Connection.Connection.Pipelines;
using Core.Container;

namespace Mobile.Connection.Handlers.InboundAndOutbound.ReadLoop
{
    [Export(InstanceKind.SingleInstance, typeof(IReadLoopInboundHandler))]
    public class ReadLoopInboundHandler : IReadLoopInboundHandler
    {
        private readonly StartReadMessage _startReadMessage;
        public ReadLoopInboundHandler()
        {
            // A single StartReadMessage instance is reused for every read request.
            _startReadMessage = new StartReadMessage();
        }

        public void HandleInboundStream(IInboundHandlerContext context, IInboundPipelineMessage message)
        {
            if (message is not ReceivedBytesMessage)
            {
                context.SendInboundStream(message);
            }


            // Messages of any other type trigger no read.
            switch (message)
            {
                case ConnectedMessage:
                    context.SendOutboundStream(_startReadMessage);
                    break;
                case ReceivedBytesMessage receivedBytesMessage:
                    context.SendOutboundStream(new ReceivedBytesHandledMessage(receivedBytesMessage));
                    context.SendOutboundStream(_startReadMessage);
                    break;
                case NonFatalReadExceptionMessage _:
                    context.SendOutboundStream(_startReadMessage);
                    break;
            }
        }
    }
}
